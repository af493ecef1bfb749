/*
 * Stand-in for the Java class com.unity3d.player.UnityPlayer (not the class): its current
 * activity, whose calls are logged.
 */
using UnityEngine;

namespace com.unity3d.player
{
	public static class UnityPlayer
	{
		public static AndroidJavaObject currentActivity = new AndroidJavaObject("android.app.Activity");
	}
}
