/*
 * Shows a web page inside a rectangle laid out in 720 by 1280 reference pixels and scaled to the
 * real screen. On Android and iOS, show sets up the WebViewObject on the same game object and
 * loads URL; on other platforms, OnGUI draws a button over that rectangle that opens URL in the
 * browser. isShown keeps show and hide from repeating.
 */
using UnityEngine;
using System;

public class webViewController : MonoBehaviour {
	const float w = 720.0f;
	const float h = 1280.0f;
	
	public Vector2 PosIn720p = new Vector2(  0.0f,0.0f);
	public Vector2 SizeIn720p = new Vector2( w,   h   );

	public bool isHorizontal;
	
	public string URL;
	private bool isShown = false;
	public void changeURL(string url) {
		URL = url;
		this.gameObject.GetComponent<WebViewObject>().LoadURL(url);
	}
	
	public void show() {
		if (isShown)
			return;
		float cw = (float)Screen.width / w;
		float ch = (float)Screen.height / h;
		if ( Application.platform == RuntimePlatform.Android ||
		     Application.platform == RuntimePlatform.IPhonePlayer ) {
			this.gameObject.GetComponent<WebViewObject>().Init(
				(msg) => {
				Debug.Log(String.Format("CallFromJS[{0}]", msg));
			});
			// In horizontal mode, x is scaled by the height ratio against h, and y by the width
			// ratio against w.
			if (isHorizontal)  {
					this.gameObject.GetComponent<WebViewObject>().SetMargins(
						(int)(PosIn720p.x             * ch),
						(int)(PosIn720p.y             * cw),
						(int)((h - (PosIn720p.x + SizeIn720p.x)) * ch),
						(int)((w - (PosIn720p.y + SizeIn720p.y)) * cw));
			} else {
			// Margins are the gaps to each screen edge: on a 1080x1920 screen both ratios are 1.5,
			// so position (0,100) and size (720,1000) give left 0, top 150, right 0 and bottom
			// 270.
			this.gameObject.GetComponent<WebViewObject>().SetMargins(
				(int)(PosIn720p.x             * cw),
				(int)(PosIn720p.y             * ch),
				(int)((w - (PosIn720p.x + SizeIn720p.x)) * cw),
				(int)((h - (PosIn720p.y + SizeIn720p.y)) * ch));
			}
			this.gameObject.GetComponent<WebViewObject>().LoadURL(URL);
			this.gameObject.GetComponent<WebViewObject>().SetVisibility(true);
		}
		isShown = true;
	}
	
	public void hide() {
		if (!isShown)
			return;
		this.gameObject.GetComponent<WebViewObject>().SetVisibility(false);
		isShown = false;
	}
	
	void OnGUI() {
		if ( Application.platform != RuntimePlatform.Android &&
		     Application.platform != RuntimePlatform.IPhonePlayer &&
		     isShown ) {
			float cw = (float)Screen.width  / w;
			float ch = (float)Screen.height / h;
			if (GUI.Button(new Rect(
				PosIn720p.x * cw,
				PosIn720p.y * ch,
				SizeIn720p.x * cw,
				SizeIn720p.y * ch),
			               "Open Browser")) {
				Application.OpenURL(URL);
			}
		}
	}
}
