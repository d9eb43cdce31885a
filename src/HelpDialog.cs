/*
 * Shows help until Escape fires the "exit" animation. OnDialogExit destroys the dialog's parent
 * root object and clears IsDialogOnTop on the screen that GameManager reports as current, so that
 * screen's own Escape handling works again.
 */
using UnityEngine;

public class HelpDialog : MonoBehaviour {
    Animator animatorComponent;
	// Use this for initialization
	void Start () {
        animatorComponent = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            animatorComponent.SetTrigger("exit");
        }
	}

    public void OnDialogExit() {
        Debug.Log(">>>" + Application.loadedLevelName);
        Destroy(transform.parent.gameObject);
        if (GameManager.getInstanse().CurrentScene == GameManager.Scene.LevelScreen) {
            GameObject.Find("LevelScreen").GetComponent<LevelScreen>().IsDialogOnTop = false;
        }
        else if (GameManager.getInstanse().CurrentScene == GameManager.Scene.MenuScreen) {
            GameObject.Find("MenuScreen").GetComponent<MenuScreen>().IsDialogOnTop = false;
        }
    }
}
