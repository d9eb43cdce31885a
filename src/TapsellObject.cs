/*
 * Creates a scene-persistent object carrying a TapsellWrapper; every construction creates another
 * one.
 */
using UnityEngine;


public class TapsellObject
{
	public TapsellWrapper wrapper;
	public GameObject gameObject;

	public TapsellObject()
	{
		gameObject = new GameObject ("TapsellObject");
		GameObject.DontDestroyOnLoad (gameObject);

		wrapper = gameObject.AddComponent<TapsellWrapper>();
	}
}
