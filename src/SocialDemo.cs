/*
 * Share helper. Create builds one persistent SocialDemo object and initializes the social manager
 * on its first call only. The static share methods post a fixed message, either with a captured
 * screenshot passed through the callback or with no image.
 */
using UnityEngine;
using Reign;

public class SocialDemo : MonoBehaviour
{

	#region Singleton Start

	#region FIELDS

	public static SocialDemo singleton;

	#endregion

	#region UNITY METHODS

	public static SocialDemo Create ()
	{

		if (singleton == null) {

			GameObject socialObject = new GameObject ();

			singleton = socialObject.AddComponent <SocialDemo> ();

			singleton.name = "SocialDemo";

			SocialManager.Init (new SocialDesc ());

			// DontDestroyOnLoad keeps the object, and with it the singleton, across scene loads.
			DontDestroyOnLoad (singleton);

		}

		return singleton;
	}

	#endregion

	#endregion

	void Start ()
	{
		

	}

	private static ReignServices.CaptureScreenShotCallbackMethod captureScreenShotCallbackMethod;

	public static void shareAndSendPic ()
	{
		// The callback delegate is created once and reused for later captures.
		if (captureScreenShotCallbackMethod == null) {
			captureScreenShotCallbackMethod = new ReignServices.CaptureScreenShotCallbackMethod (captureScreenShotCallback);
		}

		ReignServices.CaptureScreenShot (captureScreenShotCallbackMethod);
	}

	public static void captureScreenShotCallback (byte[] data)
	{
		string downloadLink = "https://play.google.com/store/apps/details?id=com.example.hotfoot2";
		SocialManager.Share (data, "ReignSocialImage", " Playing this awesome car game, HotFoot - City Racer. Try it: " + downloadLink, "HootFoot", "Awesome Game",
			SocialShareDataTypes.AndroidText);
	}

	private void backClicked ()
	{
		Application.LoadLevel ("MainDemo");
	}

	public static void shareGameText ()
	{
		string downloadLink = "https://play.google.com/store/apps/details?id=com.example.hotfoot2";




		// No image is attached; only the message text is shared.
		byte[] data = null;
		SocialManager.Share (data, "ReignSocialImage", " Playing this awesome car game, HotFoot - City Racer. Try it: " + downloadLink, "HootFoot", "Awesome Game",
			SocialShareDataTypes.AndroidText);

	}

	
}
