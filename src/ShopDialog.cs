/*
 * Runs the hint shop. BuyItem starts a store purchase and puts the animator into its wait state,
 * and the outcome comes in through PurchaseSuccessful, PurchaseError or InternetNotAvailable. A
 * success adds the pack's hints, refreshes the current screen's hint label and reports the new
 * total to a server. OnDialogExit removes the dialog and the StoreHandler object and reopens
 * dialog handling on the screen below.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using Soomla.Store;

public class ShopDialog : MonoBehaviour {
	
	public Text hintNumberText;
	public Text hintPlusNumberText;

	private Animator 	animatorComponent;
	
	private string 		currentProductIdString;

	void Start () {
		
		animatorComponent = GetComponent<Animator>();
		
		hintNumberText.text = GameManager.getInstanse().GetHint().ToString();
	}
	
	void Update () {
		
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			animatorComponent.SetTrigger("exit");
		}
	}
	
	public void OnDialogExit()
	{
		Debug.Log(">>>" + Application.loadedLevelName);
		
		Destroy(transform.parent.gameObject);
		Destroy(GameObject.Find("StoreHandler"));
		
		// Only the level and menu screens have a flag reset. In any other scene nothing is
		// cleared.
		if(GameManager.getInstanse().CurrentScene == GameManager.Scene.LevelScreen)
		{
			GameObject.Find("LevelScreen").GetComponent<LevelScreen>().IsDialogOnTop = false;
		}
		else if(GameManager.getInstanse().CurrentScene == GameManager.Scene.MenuScreen)
		{
			GameObject.Find("MenuScreen").GetComponent<MenuScreen>().IsDialogOnTop = false;
		}
	}
	
	public void PurchaseSuccessful(int amountAdded)
	{
		AddHint(amountAdded);
		
		animatorComponent.SetTrigger("success");

		// Here the token and product-id fields carry fixed text. The last field is the hint total,
		// already raised by AddHint above.
		string deviceCode = SystemInfo.deviceUniqueIdentifier.ToString() + "-NO_TOKEN-NO_ID-" + GameManager.getInstanse().GetHint().ToString();
		
		Debug.Log ("-->>" + deviceCode);

		string url = "http://www.telroren.example/api/sellvalues?sdata="+deviceCode;
		
		WWW www = new WWW(url);
		StartCoroutine(WaitForRequest2(www));
	}
	
	IEnumerator WaitForRequest2(WWW www)
	{
		yield return www;
		
		// check for errors
		if (www.error == null)
		{
			string stringData = www.data;
			
			Debug.Log("WWW Ok!: " + stringData);
		} else {
			Debug.Log("WWW Error: "+ www.error);
		}
	}
	
	public void PurchaseError()
	{
		animatorComponent.SetTrigger("error");
	}
	
	public void InternetNotAvailable()
	{
		animatorComponent.SetTrigger("error");
	}
	
	public void BuyItem(VirtualCurrencyPack item){
		animatorComponent.SetTrigger("wait");

		// The label is filled before buying, so it already shows the amount when a success is
		// reported.
		hintPlusNumberText.text = "+" + item.CurrencyAmount.ToString();

		for(int i = 0; i < 10; i ++)
			Debug.Log("Buy Item with SKU: " + item.CurrencyItemId);
		StoreInventory.BuyItem(item.ItemId);
	}
	
	public void AddHint(int h)
	{
		// The stored total rises first, so the label refresh below and
		// AnimatorUpdateHintNumberText read the new value.
		GameManager.getInstanse().SetHint(GameManager.getInstanse().GetHint() + h);
		
		if(GameManager.getInstanse().CurrentScene == GameManager.Scene.LevelScreen)
		{
			GameObject.Find("LevelScreen").GetComponent<LevelScreen>().UpdateHintText();
		}
		else if(GameManager.getInstanse().CurrentScene == GameManager.Scene.MenuScreen)
		{
			GameObject.Find("MenuScreen").GetComponent<MenuScreen>().UpdateHintText();
		}
	}
	
	public void AnimatorUpdateHintNumberText()
	{
		hintNumberText.text = GameManager.getInstanse().GetHint().ToString();
	}

	public void SendTokenToServer(string token, string productId)
	{
		string deviceCode = SystemInfo.deviceUniqueIdentifier.ToString() + "-" + token + "-" + productId + "-" + GameManager.getInstanse().GetHint().ToString();
		
		// The log replaces the token with asterisks, while the request itself carries the token.
		Debug.Log ("-->>" + SystemInfo.deviceUniqueIdentifier.ToString() + "-***-" + productId + "-" + GameManager.getInstanse().GetHint().ToString());

		string url = "http://www.telroren.example/api/sellvalues?sdata="+deviceCode;
		
		WWW www = new WWW(url);
		StartCoroutine(WaitForRequest(www));
	}
	
	IEnumerator WaitForRequest(WWW www)
	{
		yield return www;
		
		// check for errors
		if (www.error == null)
		{
			string stringData = www.data;
			
			Debug.Log("WWW Ok!: " + stringData);
		} else {
			Debug.Log("WWW Error: "+ www.error);
		}
	}
	
	public static void ShowMessage(string s){}
}
