/*
 * Offers free hints for rating. Rate calls Global.Rate, adds 3 hints, records the free hint as
 * used and fires the "success" animation, while Escape fires "exit". OnDialogExit removes the
 * dialog and re-enables the screen beneath it, which is chosen from GameManager's CurrentScene.
 */
using UnityEngine;

public class FreeHintDialog : MonoBehaviour {
    Animator animatorComponent;
    /// <summary>
    /// Set only by Rate, and used on exit to decide whether the menu's hint display must be
    /// refreshed.
    /// </summary>
    bool rateSuccess;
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

    public void Rate() {
        Global.Rate();
        rateSuccess = true;
        GameManager.getInstanse().SetHint(GameManager.getInstanse().GetHint() + 3);
        GameManager.getInstanse().UseFreeHintForRate();
        animatorComponent.SetTrigger("success");
    }

    public void OnDialogExit() {
        Debug.Log(">>>" + Application.loadedLevelName);
        // The dialog's parent root object is destroyed as a whole.
        Destroy(transform.parent.gameObject);
        if (GameManager.getInstanse().CurrentScene == GameManager.Scene.LevelScreen) {
            // GameObject.Find looks up the screen by object name, so the screen object must be
            // named exactly "LevelScreen" or "MenuScreen".
            GameObject.Find("LevelScreen").GetComponent<LevelScreen>().IsDialogOnTop = false;
        }
        else if (GameManager.getInstanse().CurrentScene == GameManager.Scene.MenuScreen) {
            GameObject.Find("MenuScreen").GetComponent<MenuScreen>().IsDialogOnTop = false;
            if (rateSuccess) {
                GameObject.Find("MenuScreen").GetComponent<MenuScreen>().UpdateHintText();
                GameObject.Find("MenuScreen").GetComponent<MenuScreen>().CheckFreeHintAvailable();
            }
        }
    }
}
