/*
 * Keeps one persistent manager across scene loads, holding the state the screens share. Awake
 * sizes the layout from the screen and counts app starts. Start builds both world models from
 * saved progress and reports that progress to a server, and the response coroutine then picks the
 * startup dialog the menu shows. SetCurrentWorld chooses the model that the color, sprite, score
 * and hint getters read, so it must run before them on world screens. Hints, score and flags live
 * in PlayerPrefs, so they survive restarts.
 */
using UnityEngine;
using System.Collections;
using Soomla.Store;

public class GameManager : MonoBehaviour {

	public enum Scene {
		MenuScreen,
		PackSelectorScreen,
		LevelSelectorScreen,
		LevelScreen
	}	

	private static GameManager instance;

	private AudioSource 	audioSourceComponent;
	private AudioManager	audioManager;
	
	private VEventHandler handler;
	
	private Scene 		currentScene;
	private Scene 		previousScene;

	private bool 		isFirstTime;
	private int initialHint = 7;
	private int packFinishedHint = 1;
	
	private WorldModel 	currentWorldModel;
	private WorldModel 	fruitWorldModel;
	private WorldModel 	kokeshiWorldModel;
	public Global.Direction[] fruitPackDirectionArray;
	public Global.Direction[] kokeshiPackDirectionArray;
	
	public Color mainColorApp;
	public Color mainColorFruits;
	public Color mainColorKokeshis;
	
	public Sprite backgroundFruits;
	public Sprite backgroundKokeshis;
	public Sprite packItemSpriteFruits;
	public Sprite packItemSpriteKokeshis;
	public Sprite levelItemSpriteFruits;
	public Sprite levelItemSpriteKokeshis;
	
	private float topbarHeight;
	private float levelScreenTableSize;
	private float levelScreenAnswerAreaHeight;
	
	private int score;

	private bool showNotificationOrNot;
	private string notificationURL = string.Empty;
	
	public AudioManager AudioManager {
		get {
			return audioManager;
		}
	}
	
	void Awake()
	{
		// The first manager to wake becomes the instance and does the one-time setup. A copy that
		// arrives with a later scene load is destroyed, so the setup and music run only once.
		if(instance == null)
		{
			instance = this;
			
			InitiateSize();
			
			audioSourceComponent = GetComponent<AudioSource>();
			audioSourceComponent.Play();
			
			audioManager = GetComponentInChildren<AudioManager>();
			
			DeveloperInterface.getInstance().init("TAPSELL_APP_KEY");

			// Only the first instance counts this, so it rises once per launch. WaitForRequest
			// uses the count to space out dialogs.
			PlayerPrefs.SetInt("numberOfAppStart", PlayerPrefs.GetInt("numberOfAppStart", 0) + 1);
		}
		else if(instance != this)
		{
			Destroy(gameObject);	
		}
		
		DontDestroyOnLoad(gameObject);
	}

	public static GameManager getInstanse()
	{
		return instance;
	}
	
	// Use this for initialization
	void Start () {
		handler = new VEventHandler();
		
		SoomlaStore.Initialize(new VStoreAssetsImplementation());
			
		// Must run before the device code is built, because that code reads each model's current
		// pack and level.
		DefineWorldModels();

		// The report joins the device identifier, each world's pack and level, the score and an ad
		// count, separated by hyphens.
		string deviceCode = SystemInfo.deviceUniqueIdentifier.ToString() + "-" + 
			fruitWorldModel.CurrentPack.ToString() + "-" + fruitWorldModel.CurrentLevel.ToString() + "-" + 
			kokeshiWorldModel.CurrentPack.ToString() + "-" + kokeshiWorldModel.CurrentLevel.ToString() + "-" + 
			GetScore().ToString() + "-" + TapsellDialog.GetTotalAdCount().ToString();

		Debug.Log ("-->>" + deviceCode);

		string url = "http://www.telroren.example/api/values?vdata="+deviceCode;
		
		WWW www = new WWW(url);
		StartCoroutine(WaitForRequest(www));
	}
	
	IEnumerator WaitForRequest(WWW www)
	{
		yield return www;
		// Dialogs are shown only on the menu. A response that arrives after the menu is gone is
		// ignored, including the interval dialogs below.
		if(GameObject.Find("MenuScreen") == null) yield break;
		bool showOtherDialog = true;
		
		// check for errors
		if (www.error == null)
		{
			string stringData = www.data;
			// A usable reply has exactly two '*'-separated parts, a key and a URL. The first time
			// a key is seen, the notification dialog opens and the other startup dialogs are held
			// back. The key is then saved so it shows once, and the URL is kept for
			// NotificationDialog.OpenURL.
			string[] values = stringData.Split('*');
			Debug.Log("WWW Ok!: " + stringData + " -->" + values.Length);
			
			if(values.Length == 2)
			{
				if(!PlayerPrefs.HasKey(values[0]))
				{
					showOtherDialog = false;
					GameObject.Find("MenuScreen").GetComponent<MenuScreen>().ShowNotificationDialog();
				}
				
				PlayerPrefs.SetString(values[0], values[1]);
				
				notificationURL = values[1];
			}
		} else {
			Debug.Log("WWW Error: "+ www.error);
		}
		
		// On the 18th start, 18 % 9 == 0, so the free-hint dialog opens if its reward is unused.
		// On the 26th start, 26 % 13 == 0 and 26 % 9 != 0, so the other dialog opens instead.
		int nos = PlayerPrefs.GetInt("numberOfAppStart", 0);
		
		if(nos % 9 == 0 && showOtherDialog &&!IsFreeHintForRateUsed())
			GameObject.Find("MenuScreen").GetComponent<MenuScreen>().ShowFreeHintDialog();
		
		if(nos % 13 == 0 && nos % 9 != 0 && showOtherDialog)
			GameObject.Find("MenuScreen").GetComponent<MenuScreen>().ShowTapsellDialog();
	}
	
	public Scene CurrentScene {
		get {
			return currentScene;
		}
		set {
			// Every assignment moves the old value into PreviousScene, even when the same scene is
			// assigned again.
			previousScene = currentScene;
			currentScene = value;
		}
	}
	
	public Scene PreviousScene {
		get {
			return previousScene;
		}
	}
	
	public bool IsFirstTime
	{
		get
		{
			// Reading this clears the stored flag. The first read ever returns true, and every
			// later read, even in the same session, returns false.
			isFirstTime = PlayerPrefs.GetInt("firstTime", 1) == 1;
			
			PlayerPrefs.SetInt("firstTime", 0);
			
			return isFirstTime;
		}
	}
	
	public WorldModel CurrentWorldModel
	{
		get
		{
			return currentWorldModel;
		}
	}
	
	private void DefineWorldModels()
	{
		// Fruits has 40 packs of 20 levels, and Kokeshis has 20 packs of 16. Each constructor
		// loads the level text of its saved pack.
		fruitWorldModel = new WorldModel(Global.World.Fruits, 40, 20);
		fruitWorldModel.packSpriteArray = Resources.LoadAll<Sprite>("fruits");
		fruitWorldModel.packDirectionArray = fruitPackDirectionArray;

		kokeshiWorldModel = new WorldModel(Global.World.Kokeshis, 20, 16);
		kokeshiWorldModel.packSpriteArray = Resources.LoadAll<Sprite>("kokeshis");
		kokeshiWorldModel.packDirectionArray = kokeshiPackDirectionArray;
	}
	
	public void SetCurrentWorld(Global.World world)
	{
		switch(world)
		{ 
		case Global.World.Fruits:
			currentWorldModel = fruitWorldModel;
			break;
		case Global.World.Kokeshis:
			currentWorldModel = kokeshiWorldModel;
			break;
		}
	}
	
	public Color GetMainColor()
	{
		// The menu always uses the app color. Other scenes read the selected world, so
		// currentWorldModel must already be set.
		if(currentScene == Scene.MenuScreen)
			return mainColorApp;
		
		switch(currentWorldModel.world)
		{ 
		case Global.World.Fruits:
			return mainColorFruits;
		case Global.World.Kokeshis:
			return mainColorKokeshis;
		default :
			return mainColorApp;
		}
	}
	
	public Sprite GetBackgroundSprite()
	{
		// Unknown worlds fall back to the fruit assets, here and in the two getters below.
		switch(currentWorldModel.world)
		{ 
		case Global.World.Fruits:
			return backgroundFruits;
		case Global.World.Kokeshis:
			return backgroundKokeshis;
		default : 
			return backgroundFruits;
		}
	}
	
	public Sprite GetPackItemSprite()
	{
		switch(currentWorldModel.world)
		{ 
		case Global.World.Fruits:
			return packItemSpriteFruits;
		case Global.World.Kokeshis:
			return packItemSpriteKokeshis;
		default : 
			return packItemSpriteFruits;
		}
	}
	
	public Sprite GetLevelItemSprite()
	{
		switch(currentWorldModel.world)
		{ 
		case Global.World.Fruits:
			return levelItemSpriteFruits;
		case Global.World.Kokeshis:
			return levelItemSpriteKokeshis;
		default : 
			return levelItemSpriteFruits;
		}
	}
	
	public float TopbarHeight {
		get {
			return topbarHeight;
		}
	}
	
	public float LevelScreenTableSize {
		get {
			return levelScreenTableSize;
		}
	}
	
	public float LevelScreenAnswerAreaHeight {
		get {
			return levelScreenAnswerAreaHeight;
		}
	}
	
	private void InitiateSize()
	{
		int width = Screen.width;
		int height = Screen.height;
		float dpi = Screen.dpi;
		
		if(dpi == 0)
			dpi = 160; 
		
		// For a 1080x1920 screen: the top bar is 153.6, the table is Min(960, 1015.2) = 960, and
		// the answer area is 518.4.
		topbarHeight = height * 0.08f;
		levelScreenTableSize = Mathf.Min(height * 0.5f, width * 0.94f);
		levelScreenAnswerAreaHeight = height * 0.27f;
	}
	
	public int GetHint()
	{
		return PlayerPrefs.GetInt("hint", initialHint);
	}
	
	public void SetHint(int h)
	{
		PlayerPrefs.SetInt("hint", h);
	}
	
	public void DecreaseHint()
	{
		SetHint(GetHint() - 1);
	}
	
	public int PackFinishedHint {
		get {
			// Finishing a Kokeshi pack gives 2 hints. Any other world gives packFinishedHint,
			// which is 1.
			if(currentWorldModel.world == Global.World.Kokeshis)
				return 2;
			
			return packFinishedHint;
		}
	}
	
	public void ApplyPackFinishedHint()
	{
		SetHint(GetHint() + PackFinishedHint);
	}

	public int GetScore()
	{
		return PlayerPrefs.GetInt("score", 0);
	}
	
	public void SetScore(int h)
	{
		PlayerPrefs.SetInt("score", h);
	}

	public void IncreaseScore()
	{
		SetScore(GetScore() + GetScoreIncreaseAmount());
	}
	
	public int GetScoreIncreaseAmount()
	{
		// The reward grows with the pack. Fruits packs 0–13 give 10, packs 14–27 give 20, and
		// later packs 30. Kokeshi packs give 30, 40 and 50 for packs 0–4, 5–9 and 10–14, then 60.
		// For example, Kokeshi pack 7 adds 40.
		if(currentWorldModel.world == Global.World.Fruits)
		{
			if(currentWorldModel.CurrentPack < 14)
				return 10;
			if(currentWorldModel.CurrentPack < 28)
				return 20;

			return 30;
		}
		else if(currentWorldModel.world == Global.World.Kokeshis)
		{
			if(currentWorldModel.CurrentPack < 5)
				return 30;
			if(currentWorldModel.CurrentPack < 10)
				return 40;
			if(currentWorldModel.CurrentPack < 15)
				return 50;
			
			return 60;
		} 

		return 10;
	}
	
	public bool IsFreeHintForRateUsed(){
		return PlayerPrefs.GetInt("freehintrate", 0) == 1;
	}
	
	public void UseFreeHintForRate(){
		PlayerPrefs.SetInt("freehintrate", 1);
	}
	
	public bool ShowNotificationOrNot {
		get {
			return showNotificationOrNot;
		}
	}
	
	public string NotificationURL {
		get {
			return notificationURL;
		}
	}
	
	void OnApplicationQuit()
	{
		PlayerPrefs.Save();
	}
}
