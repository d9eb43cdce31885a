/*
 * Drives the main menu. It shows hints and score, applies and toggles the saved mute setting,
 * starts either world, and opens dialogs as additive scenes. The isDialogOnTop flag blocks the
 * Escape handler while a dialog is open, and the dialogs clear it when they close.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuScreen : MonoBehaviour {

	public Text hintText;
	public Text scoreText;
	public Image volumeImage;
	
	public Sprite volumeSprite;
	public Sprite volumeOffSprite;
	
	private bool isDialogOnTop;
	
	public bool IsDialogOnTop {
		get {
			return isDialogOnTop;
		}
		set {
			isDialogOnTop = value;
		}
	}
	
	
	void Awake () {
		// Runs in Awake so GameManager already reports the menu as current when dialogs or the
		// startup response check the scene.
		GameManager.getInstanse().CurrentScene = GameManager.Scene.MenuScreen;
	}

	void Start () {

		UpdateHintText ();

		scoreText.text = GameManager.getInstanse().GetScore().ToString();

		// "vol" is 1 (sound on, the default) or 0. Only the first two AudioSources found are
		// changed, so the scene needs at least two.
		int volState = PlayerPrefs.GetInt ("vol", 1);
		if (volState == 1) {
			volumeImage.sprite = volumeSprite;
			FindObjectsOfType<AudioSource> () [0].mute = false;
			FindObjectsOfType<AudioSource> () [1].mute = false;
		} else {
			volumeImage.sprite = volumeOffSprite;
			FindObjectsOfType<AudioSource> () [0].mute = true;	
			FindObjectsOfType<AudioSource> () [1].mute = true;	
		}

		Debug.Log ("MenuScreen START");
	}
	
	void Update () {
		
		// Setting the flag before loading keeps repeated Escape presses from stacking exit
		// dialogs.
		if(!isDialogOnTop && Input.GetKeyDown(KeyCode.Escape))
		{
			IsDialogOnTop = true;
			
			Application.LoadLevelAdditive("ExitDialog");
		}
	}
	
	public void CheckFreeHintAvailable()
	{
	}
	
	public void UpdateHintText()
	{
		hintText.text = GameManager.getInstanse().GetHint().ToString();
	}
	
	public void StartFruitsWorld()
	{
		// The world is selected before the pack selector loads, because the screens read the
		// current world.
		GameManager.getInstanse().SetCurrentWorld(Global.World.Fruits);
		Application.LoadLevel ("PackSelectorScreen");
	}
	public void ShowKokeshisWorld()
	{
		GameManager.getInstanse().SetCurrentWorld(Global.World.Kokeshis);
		Application.LoadLevel ("PackSelectorScreen");
	}
	
	
	public void ShowShopDialog()
	{
		IsDialogOnTop = true;
		
		Application.LoadLevelAdditive("ShopDialog");
	}
	
	
	public void ShowTapsellDialog()
	{
		IsDialogOnTop = true;
		
		Application.LoadLevelAdditive("TapsellDialog");
	}
	
	public void ShowHelpDialog()
	{
		IsDialogOnTop = true;
		
		Application.LoadLevelAdditive("HelpDialog");
	}

	public void ShowFreeHintDialog()
	{
		IsDialogOnTop = true;
		
		Application.LoadLevelAdditive("FreeHintDialog");
	}

	public void ShowNotificationDialog()
	{
		IsDialogOnTop = true;
		
		Application.LoadLevelAdditive("NotificationDialog");
	}
	
	public void Share()
	{
		StartCoroutine(Global.Share());
	}
	
	public void Rate()
	{
		Global.Rate();
	}
	
	public void OnVolumeButtonClicked()
	{
		int volState = PlayerPrefs.GetInt ("vol", 1);
		if(volState == 1)
		{
			volumeImage.sprite = volumeOffSprite;
			PlayerPrefs.SetInt("vol", 0);
			
			FindObjectsOfType<AudioSource>()[0].mute = true;	
			FindObjectsOfType<AudioSource>()[1].mute = true;	
		}
		else
		{
			volumeImage.sprite = volumeSprite;
			PlayerPrefs.SetInt("vol", 1);
			
			FindObjectsOfType<AudioSource>()[0].mute = false;	
			FindObjectsOfType<AudioSource>()[1].mute = false;	
		}
	}
}
