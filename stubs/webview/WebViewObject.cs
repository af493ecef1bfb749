/*
 * Stand-in for the web view plug-in (not the plug-in): no page is shown; each call is logged as
 * what the user would see.
 */
using System;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
	Action<string> callback;

	public void Init(Action<string> cb)
	{
		callback = cb;
		Host.Say("webview", "Init");
	}

	public void LoadURL(string url)
	{
		Host.Say("webview", "LoadURL " + url);
	}

	public void SetMargins(int left, int top, int right, int bottom)
	{
		Host.Say("webview", string.Format("SetMargins {0} {1} {2} {3}", left, top, right, bottom));
	}

	public void SetVisibility(bool visibility)
	{
		Host.Say("webview", "SetVisibility " + visibility);
	}
}
