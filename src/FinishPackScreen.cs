/*
 * Shows the reward for finishing a pack. It displays the image of the pack just finished, since
 * CurrentPack has already been advanced, and plays the finish audio. It shows the hint count
 * before the reward along with "+" and the reward amount, then applies the reward.
 * AnimatorIncreaseHint reads the count again to show the new total.
 */
using UnityEngine;
using UnityEngine.UI;

public class FinishPackScreen : MonoBehaviour {
    public Image packImage;
    public Text hintNumberText, hintPlusNumberText;
    // Use this for initialization
    void Start () {
        GameManager.getInstanse().AudioManager.PlayFinishPackAudio();
        packImage.sprite = GameManager.getInstanse().CurrentWorldModel.GetPreviousPackSprite();
        // This line runs before ApplyPackFinishedHint, so it shows the count from before the
        // reward.
        hintNumberText.text = GameManager.getInstanse().GetHint().ToString();
        hintPlusNumberText.text = "+" + GameManager.getInstanse().PackFinishedHint.ToString();
        GameManager.getInstanse().ApplyPackFinishedHint();
    }
    
    // Update is called once per frame
    void Update () {
        
    }

    public void ShowPackSelectorScreen() {
        Application.LoadLevel("PackSelectorScreen");
    }

    public void AnimatorIncreaseHint() {
        hintNumberText.text = GameManager.getInstanse().GetHint().ToString();
    }
}
