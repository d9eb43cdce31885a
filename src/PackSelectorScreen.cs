/*
 * Marks the pack selector as the current scene, applies the shared background sprite and shows the
 * score. Escape (Android back) loads the menu scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class PackSelectorScreen : MonoBehaviour {

    public Text scoreText;

    void Awake () {

	}
	
	void Start () {

        GameManager.getInstanse().CurrentScene = GameManager.Scene.PackSelectorScreen;
        GameObject.Find("Background").GetComponent<Image>().sprite = GameManager.getInstanse().GetBackgroundSprite();
        scoreText.text = GameManager.getInstanse().GetScore().ToString();
    }
	
	void Update () {

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            BackToMenuScreen();
        }
    }

    public void BackToMenuScreen()
    {
        Application.LoadLevel("MenuScreen");
    }
}
