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
		}
		url = tgturl;
		StartCoroutine("download");
	}
	
	IEnumerator download() {
		WWW w = new WWW(url);
		string ret = string.Empty;
		yield return w;
		try {
			ret = w.text;
		} catch {
			ret = w.error;
		}
		w.Dispose();
		// An empty body is reported as "error" too.
		if (ret==string.Empty)
			ret = "error";
		Debug.Log ("Std wwwScript : return value -> "+ret);
		returnObj.GetComponent<UIManager_method>().dlComp(ret);
		Destroy(gameObject);
	}
}
