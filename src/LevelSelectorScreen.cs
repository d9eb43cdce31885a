/*
 * Sets up the level selector scene. It records the scene as current, applies the shared background
 * sprite, shows the score and the current pack's image, and loads the pack selector when Escape
 * (the Android back button) is pressed.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectorScreen : MonoBehaviour {

    public Text scoreText;
    public Image packImage;

    void Awake () {

	}
	
	void Start () {

        GameManager gameManager = GameManager.getInstanse();

        gameManager.CurrentScene = GameManager.Scene.LevelSelectorScreen;
        GameObject.Find("Background").GetComponent<Image>().sprite = gameManager.GetBackgroundSprite();

        scoreText.text = gameManager.GetScore().ToString();

        packImage.sprite = gameManager.CurrentWorldModel.GetCurrentPackSprite();
	}
	
	void Update () {

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            BackToPackSelectorScreen();
        }
    }

    public void BackToPackSelectorScreen()
    {
        Application.LoadLevel("PackSelectorScreen");
    }
}
