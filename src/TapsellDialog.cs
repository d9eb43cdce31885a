/*
 * Runs the rewarded-video panel: watching a video earns ad points, and points are traded for hints
 * at three fixed rates. Ad points and ad counters live in PlayerPrefs, while the hint total lives
 * in GameManager. After each change, UpdateUI copies both into the labels. Errors set ErrorText
 * and fire the animator's error trigger. Closing destroys the panel's parent and clears the
 * current screen's IsDialogOnTop flag.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Timers;

public class TapsellDialog : MonoBehaviour 
{
	public Button showVideoButton;

	public Text AdScoreText;
	public Text hintText;
	public Button convertButton1;
	public Button convertButton2;
	public Button convertButton3;

	public Text ErrorText;

	public string adNotAvailableString;
	public string notConnectedString;
	public string notEnoughScoreString;

	private Animator animatorComponent;

	private void Start()
	{
		animatorComponent = GetComponent<Animator>();	
		UpdateUI();
	}
	
	private void Update() 
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			animatorComponent.SetTrigger("exit");
		}
	}
	
	public void OnDialogExit()
	{ Debug.Log(">>>"+Application.loadedLevelName);
		// Destroy takes effect at the end of the frame, so the flag reset below still runs.
		Destroy(this.transform.parent.gameObject);

		if (GameManager.getInstanse ().CurrentScene == GameManager.Scene.LevelScreen) {
			GameObject.Find("LevelScreen").GetComponent<LevelScreen>().IsDialogOnTop = false;
		} else if( GameManager.getInstanse ().CurrentScene == GameManager.Scene.MenuScreen ){
			GameObject.Find("MenuScreen").GetComponent<MenuScreen>().IsDialogOnTop = false;
		}
	}

	public void ShowAdSuccessful(int amountAdded)
	{
	}

	public void ShowAdError()
	{
		ErrorText.text = adNotAvailableString;
		animatorComponent.SetTrigger("error");
	}

	public void InternetNotAvailable()
	{
		ErrorText.text = notConnectedString;
		animatorComponent.SetTrigger("error");
	}

	public void AddHint(int h)
	{
		// Reads the hint total, adds h and writes it back through GameManager. It then refreshes
		// the hint label of the current screen only.
		GameManager.getInstanse ().SetHint (GameManager.getInstanse ().GetHint () + h );

		if (GameManager.getInstanse ().CurrentScene == GameManager.Scene.LevelScreen) {
			GameObject.Find("LevelScreen").GetComponent<LevelScreen>().UpdateHintText();
		} else if( GameManager.getInstanse ().CurrentScene == GameManager.Scene.MenuScreen ){
			GameObject.Find("MenuScreen").GetComponent<MenuScreen>().UpdateHintText();
		}
	}

	public void AnimatorUpdateHintNumberText()
	{

	}
	
	public void ShowVideo()
	{

		// Connection and availability are checked separately, so a call with both false shows both
		// errors in turn. Points are granted only when the video was available and award is
		// positive, at five points per award unit; for example, award 3 adds 15.
		DeveloperInterface.getInstance().showNewVideo(7,DeveloperInterface.VideoPlay_TYPE_NON_SKIPPABLE, delegate(bool connected, bool isAvailable, int award ) {

			if(!connected){
				ShowMessage("NotConnected");
				InternetNotAvailable();
			}

		
			if(!isAvailable){
				ShowMessage("NotAvailable");
				ShowAdError();

			}else{
				if(award > 0){
					IncreaseTotalAdCount();
					IncreaseAdScoreCount(award*5);
					UpdateUI ();
				}
			}

		
			ShowMessage("Award : "+award);
			
		}
		);

	}

	/// <summary>
	/// Button 1 trades 100 points for 1 hint, button 2 trades 180 for 2, and button 3 trades 400
	/// for 7. Any other value leaves both at zero, so the check passes and only the labels refresh.
	/// A score equal to the price is enough and leaves zero.
	/// </summary>
	public void OnConvertButtonClicked(int i)
	{
		int points = 0;
		int h = 0;
		if (i == 1) {
						points = 100;
						h = 1;
		} else if (i == 2) {
						points = 180;
						h = 2;
		} else if (i == 3) {
						points = 400;
						h = 7;
		}

		if (points <= GetAdScoreCount ()) {
						AddHint (h);
						DecreaseAdScoreCount (points);
						UpdateUI ();
		} else {
			ShowMessage("Score Not Enough");
			ErrorText.text = notEnoughScoreString;
			animatorComponent.SetTrigger("error");
		}
	}
	
	private void UpdateUI()
	{
		hintText.text = GameManager.getInstanse().GetHint().ToString ();
		AdScoreText.text = GetAdScoreCount ().ToString ();
	}

	public static int GetTotalAdCount()
	{
		return PlayerPrefs.GetInt ("totalAdCount", 0);
	}

	public void SetTotalAdCount(int c)
	{
		PlayerPrefs.SetInt("totalAdCount", c);
	}
	  
	public void IncreaseTotalAdCount()
	{
		ShowMessage ("TotalAdCount");
		SetTotalAdCount (GetTotalAdCount () + 1);
	}

	public int GetTodayAdCount()
	{
		// Each calendar day reads its own key, so the count starts from zero on a new day while
		// earlier days' keys stay in PlayerPrefs.
		return PlayerPrefs.GetInt (GetTodayTimeStampString (), 0);
	}
	
	public void SetTodayAdCount(int c)
	{
		PlayerPrefs.SetInt(GetTodayTimeStampString(), c);
	}

	public string GetTodayTimeStampString()
	{
		ShowMessage (DateTime.Today.ToString ("yyyyMMdd"));
		return DateTime.Today.ToString ("yyyyMMdd");
	}

	public void IncreaseTodayAdCount()
	{
		SetTodayAdCount (GetTodayAdCount () + 1);
	}

	//new score

	public int GetAdScoreCount()
	{
		return PlayerPrefs.GetInt("AdScoreCount", 0);
	}
	
	public void SetAdScoreCount(int c)
	{
		PlayerPrefs.SetInt("AdScoreCount", c);
	}
	
	public void IncreaseAdScoreCount(int c)
	{
		SetAdScoreCount( GetAdScoreCount() + c );
	}

	public void DecreaseAdScoreCount(int c)
	{
		// Does not clamp at zero. Callers check the score first, as OnConvertButtonClicked does.
		SetAdScoreCount (GetAdScoreCount () - c);
	}

	private void ShowMessage(string str)
	{   
		Debug.Log(str);
	}
}
