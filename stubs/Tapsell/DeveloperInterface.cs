/*
 * Ad stand-in (the Tapsell network cannot be had here). init keeps the app key; showNewVideo plays
 * no video and calls back at once as connected, with a video available and the award asked for.
 * Tests may set connected or available to false.
 */
using System;
using UnityEngine;

public class DeveloperInterface
{
	public const int VideoPlay_TYPE_NON_SKIPPABLE = 1;
	public static bool connected = true, available = true;
	static DeveloperInterface instance = new DeveloperInterface();
	string key;

	public static DeveloperInterface getInstance()
	{
		return instance;
	}

	public void init(string appKey)
	{
		key = appKey;
	}

	public void showNewVideo(int award, int type, Action<bool, bool, int> callback)
	{
		callback(connected, available, award);
	}
}

public class TapsellWrapper : MonoBehaviour
{
}
