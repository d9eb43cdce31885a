/*
 * Runs when a level is completed and chooses the next scene. If the finished level is the furthest
 * one reached (the current pack and level equal the last ones), it adds to the score and moves
 * both the last and current pointers forward. At a pack's final level it moves to the next pack
 * and picks the finish-pack screen. A replayed level moves only the current pointers.
 * StartNextLevel loads the scene named by the chosen enum value.
 */
using UnityEngine;
using UnityEngine.UI;

public class FinishDialog : MonoBehaviour {
    enum NextScene {
        LevelScreen, 
        PackSelectorScreen,
        FinishPackScreen
    }
    public TextAsset messageTextAsset;
    public Text messageText;
    public Text iqText;
    public Text iqPlusText;
    Animator animatorComponent;
    NextScene nextScene;

    // Use this for initialization
    void Start () {
        animatorComponent = GetComponent<Animator>();
        GameManager gameManager = GameManager.getInstanse();
        // The score is shown before IncreaseScore runs, so the text shows the old value until
        // AnimatorAddIQ reads the score again.
        iqText.text = gameManager.GetScore().ToString();

        if (gameManager.CurrentWorldModel.CurrentPack == gameManager.CurrentWorldModel.LastPack
            && gameManager.CurrentWorldModel.CurrentLevel == gameManager.CurrentWorldModel.LastLevel) {
            // new challenge
            iqPlusText.text = "+" + gameManager.GetScoreIncreaseAmount().ToString();
            gameManager.IncreaseScore();
            animatorComponent.SetTrigger("addIQ");
            // For example, with 10 levels per pack, a LastLevel of 9 opens level 0 of the next
            // pack.
            if (gameManager.CurrentWorldModel.LastLevel == gameManager.CurrentWorldModel.NumberOfLevelsInEachPack - 1) {
                gameManager.CurrentWorldModel.LastPack += 1;
                gameManager.CurrentWorldModel.LastLevel = 0;
                gameManager.CurrentWorldModel.CurrentPack += 1;
                gameManager.CurrentWorldModel.CurrentLevel = 0;

                nextScene = NextScene.FinishPackScreen;
            }
            else {
                gameManager.CurrentWorldModel.LastLevel += 1;
                gameManager.CurrentWorldModel.CurrentLevel += 1;

                nextScene = NextScene.LevelScreen;
            }
        }
        else {
            // Replaying a pack's final level moves to the next pack without changing LastPack, and
            // returns to the pack selector.
            if (gameManager.CurrentWorldModel.CurrentLevel == gameManager.CurrentWorldModel.NumberOfLevelsInEachPack - 1) {
                gameManager.CurrentWorldModel.CurrentPack += 1;
                gameManager.CurrentWorldModel.CurrentLevel = 0;
                nextScene = NextScene.PackSelectorScreen;
            }
            else {
                gameManager.CurrentWorldModel.CurrentLevel += 1;
                nextScene = NextScene.LevelScreen;
            }
        }
    }

    // Update is called once per frame
    void Update () {
        
    }

    public void ExitDialog() {
        animatorComponent.SetTrigger("exit");
    }

    public void StartNextLevel() {
        // The enum member names are used directly as scene names.
        Application.LoadLevel(nextScene.ToString());
    }

    public void OnDialogExit() {
        StartNextLevel();
    }

    public void AnimatorAddIQ() {
        iqText.text = GameManager.getInstanse().GetScore().ToString();
    }
}
