/*
 * Pops a preview panel in and out. show waits half a second and then eases the scale toward 1 by
 * 10% of the gap per frame; hide eases it back to zero. The x scale is the screen's width over its
 * height, so the panel keeps the screen's shape.
 */
using UnityEngine;

public class previewScript : MonoBehaviour {

	Vector3 standardScale;
	
	float currentS;
	float targetS;

	float delay = 0.5f;

	// Use this for initialization
	void Start () {
	
		standardScale = new Vector3 ((float)Screen.width / Screen.height, 1f, 1f);
		
		transform.localScale = Vector3.zero;	
		currentS = 0f;
		targetS = 0f;
	}
	
	// Update is called once per frame
	void Update () {
	
		// Once the scale has settled, nothing runs, including the delay countdown.
		if (currentS == targetS) {
			return;
		}

		if (delay > 0.0f) {

			delay -= Time.deltaTime;
			return;
		}

		// Snaps within 0.001 so that the early-return test above can become true.
		if (Mathf.Abs (currentS - targetS) <= 0.001f) {

			currentS = targetS;
		}

		currentS = currentS * 0.9f + targetS * 0.1f;

		transform.localScale = standardScale * currentS;
	}
	
	public void show() {
		
		targetS = 1f;

		delay = 0.5f;
	}
	
	public void hide() {
		
		targetS = 0f;
	}
}
