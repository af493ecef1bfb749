/*
 * Downloads a URL's text in a coroutine and hands the result, or the string "error", to dlComp on
 * returnObj's UIManager_method. It then destroys its own game object, so each instance serves one
 * request.
 */
using UnityEngine;
using System.Collections;

public class wwwScript : MonoBehaviour {
	
	public GameObject returnObj;
	private string url;

	public void urlGET(string tgturl) {
		if (Application.internetReachability == NetworkReachability.NotReachable) {
			returnObj.GetComponent<UIManager_method>().dlComp("error");
			Destroy(gameObject);
			return;
		}
		url = tgturl;
		StartCoroutine("download");
	}
	
	IEnumerator download() {
		WWW w = new WWW(url);
		string ret = string.Empty;
		yield return w;
		try {
			ret = string.IsNullOrEmpty(w.error) ? w.text : string.Empty;
		} catch {
			ret = w.error;
		}
		w.Dispose();
		// A failed request or an empty body is reported as "error".
		if (string.IsNullOrEmpty(ret))
			ret = "error";
		Debug.Log ("Std wwwScript : return value -> "+ret);
		returnObj.GetComponent<UIManager_method>().dlComp(ret);
		Destroy(gameObject);
	}
}
