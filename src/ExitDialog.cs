/*
 * Runs the quit confirmation. Yes quits the application, and No plays the "exit" animation.
 * OnDialogExit lets the menu open dialogs again and then removes this object.
 */
using UnityEngine;

public class ExitDialog : MonoBehaviour {

	private Animator animatorComponent;

	void Start () {
		animatorComponent = GetComponent<Animator>();
	}
	
	void Update () {
	
	}
	
	public void OnDialogExit()
	{
		GameObject.Find("MenuScreen").GetComponent<MenuScreen>().IsDialogOnTop = false;
		
		Destroy(gameObject);
	}
	
	public void OnYesButtonClicked()
	{
		Application.Quit();
	}
	
	public void OnNoButtonClicked()
	{
		animatorComponent.SetTrigger("exit");
	}
}
