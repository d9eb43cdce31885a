/*
 * Controls the level scene. Start records the level screen as the current scene, sets the
 * background, shows the hint count and opens help on the first run. While IsDialogOnTop is true,
 * Escape does not leave the level. Dialogs are loaded additively on top and clear the flag
 * themselves on exit. AddHint spends a hint only when the answer column reveals a letter.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelScreen : MonoBehaviour {
    public Table table;
    public AnswerColumn answerColumn;
    public Text hintText;
    Animator animatorComponent;
    bool isDialogOnTop;

    public bool IsDialogOnTop {
        get { return isDialogOnTop; }
        // The flag is also copied to the table.
        set { table.IsDialogOnTop = value; isDialogOnTop = value; }
    }

    void Awake()
    {
    }

    // Use this for initialization
    void Start () {
        // This is set first because dialogs read CurrentScene on exit to find which screen to
        // re-enable.
        GameManager.getInstanse().CurrentScene = GameManager.Scene.LevelScreen;
        GameObject.Find("Background").GetComponent<Image>().sprite = GameManager.getInstanse().GetBackgroundSprite();
        animatorComponent = GetComponent<Animator>();
        GameManager gameManager = GameManager.getInstanse();
        hintText.text = gameManager.GetHint().ToString();

        if (gameManager.IsFirstTime) {
            ShowHelpDialog();
        }
    }
    
    // Update is called once per frame
    void Update () {
        if (!isDialogOnTop && Input.GetKeyDown(KeyCode.Escape))
        {
            BackToLevelSelectorScreen();
        }
    }

    public void UpdateHintText() {
        hintText.text = GameManager.getInstanse().GetHint().ToString();
    }

    public void BackToLevelSelectorScreen()
    {
        Application.LoadLevel("LevelSelectorScreen");
    }

    public void ReplyLevel()
    {
        Application.LoadLevel("LevelScreen");
    }
    
    public void AddHint() {
        GameManager gameManager = GameManager.getInstanse();
        // With no hints left, it plays "finishHint" and spends nothing.
        if (gameManager.GetHint() < 1) {
            Debug.Log("hint is not sufficient");
            animatorComponent.SetTrigger("finishHint");
            return;
        }
        if (!answerColumn.AddHint())
        {
            Debug.Log("Can not add hint");
            return;
        }
        Debug.Log("Apply Hint");
        // The hint is spent only after a letter has been revealed.
        gameManager.DecreaseHint();
        hintText.text = gameManager.GetHint().ToString();
    }

    public void ShowHelpDialog() {
        // The flag is set before loading, so an Escape press while the dialog loads does not leave
        // the level.
        IsDialogOnTop = true;
        Application.LoadLevelAdditive("HelpDialog");
    }

    public void ShowShopDialog() {
        IsDialogOnTop = true;
        Application.LoadLevelAdditive("ShopDialog");
    }

    public void FinishLevel() {
        animatorComponent.SetTrigger("finish");
        // The finish dialog loads additively over this screen and then decides the next scene
        // itself.
        Application.LoadLevelAdditive("FinishDialog");
    }
}
