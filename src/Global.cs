/*
 * Holds the world and direction enums plus two helpers that call Java through Unity's Android
 * bridge. Share sends a screenshot to the system share chooser, and Rate opens the app's page in
 * one store app.
 */
using UnityEngine;
using System.Collections;

public static class Global
{
    public enum World { Fruits, Kokeshis };
    
    public enum Direction { D4, D8 }
    
    public static IEnumerator Share()
	{
		string screenshotName = "s1.png";
		string screenshotPath = Application.persistentDataPath + "/" + screenshotName;

		// On the phone a bare name is written in the persistent data path, at the end of the frame.
		Application.CaptureScreenshot(screenshotName);
		// Waiting one frame lets the capture finish before the file is checked below.
		yield return null;
		
		AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
		AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
		intentObject.Call("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
		intentObject.Call("setType", "image/*");
		intentObject.Call("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), "Media Sharing ");
		intentObject.Call("putExtra", intentClass.GetStatic<string>("EXTRA_TITLE"), "Media Sharing ");
		intentObject.Call("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), "Media Sharing Android Demo");
		
		AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");   
		AndroidJavaObject fileObject = new AndroidJavaObject("java.io.File",screenshotPath);
		AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("fromFile",fileObject);
		
		// If the screenshot is missing, the intent is still sent, carrying only the text extras.
		bool fileExist = fileObject.Call<bool>("exists");
		Debug.Log("File exist : " + fileExist);
		
		if (fileExist)
		{
			intentObject.Call("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject );
		}
		
		// Both helpers launch their intent from Unity's current activity, so they work only in an
		// Android build.
		AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity"); 
		currentActivity.Call("startActivity", intentObject);
		
	}
	
	
	public static void Rate()
	{
		AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
		AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
		
		AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
		
		intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_EDIT"));
		intentObject.Call<AndroidJavaObject>("setData", uriClass.CallStatic<AndroidJavaObject>("parse", "bazaar://details?id=com.telroren.vkvazhak"));
		// setPackage limits the intent to that one store app.
		intentObject.Call<AndroidJavaObject>("setPackage", "com.farsitel.bazaar");       
		
		AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity"); 

		currentActivity.Call("startActivity", intentObject);
	}
	
	public static void CheckForUpdate()
	{
	}
}
