/*
 * Shows the startup notification. Escape plays the exit animation, and OpenURL opens the URL from
 * the server reply. OnDialogExit removes the dialog's parent and clears the dialog flag of the
 * level or menu screen, whichever is current.
 */
using UnityEngine;

public class NotificationDialog : MonoBehaviour {

	private Animator animatorComponent;
	
	void Start () {
		animatorComponent = GetComponent<Animator>();
	}
	
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			animatorComponent.SetTrigger("exit");
		}
	}
	
	public void OpenURL()
	{
		Application.OpenURL(GameManager.getInstanse().NotificationURL);
	}
	
	public void OnDialogExit()
	{
		Debug.Log(">>>" + Application.loadedLevelName);

		Destroy(transform.parent.gameObject);
		
		if(GameManager.getInstanse().CurrentScene == GameManager.Scene.LevelScreen)
		{
			GameObject.Find("LevelScreen").GetComponent<LevelScreen>().IsDialogOnTop = false;
		}
		else if(GameManager.getInstanse().CurrentScene == GameManager.Scene.MenuScreen)
		{
			GameObject.Find("MenuScreen").GetComponent<MenuScreen>().IsDialogOnTop = false;
		}
	}
}
