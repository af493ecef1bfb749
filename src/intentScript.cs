/*
 * Builds an Android send intent that carries text and an image stream address, then starts it from
 * the current Unity activity to open the phone's share picker.
 */
using UnityEngine;
public static class intentScript {
	/// <summary>
	/// Both handles are fetched once, when the class is first used, so every later call shares the
	/// same activity object.
	/// </summary>
	static AndroidJavaObject unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
	static AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
	
	static void sendMessage(string text, string ssURL) {
		AndroidJavaObject intent  = new AndroidJavaObject("android.content.Intent", new object[]{"android.intent.action.SEND"});
		intent.Call<AndroidJavaObject>("addFlags", new object[]{1});
		intent.Call<AndroidJavaObject>("addFlags", new object[]{2});

		intent.Call<AndroidJavaObject>("setType", new object[]{"image/*"});
		AndroidJavaObject uri = new AndroidJavaClass("android.net.Uri").CallStatic<AndroidJavaObject>("parse", new object[]{ssURL});
		intent.Call<AndroidJavaObject>("putExtra", new object[]{"android.intent.extra.STREAM", uri});
		intent.Call<AndroidJavaObject>("putExtra", new object[]{"android.intent.extra.TEXT", text});
		currentActivity.Call("startActivity", new object[]{intent});
		intent.Dispose();
	}

	public static void extraText(string text, string ssURL) {
		Debug.Log("uri:" + ssURL);
	}
}
