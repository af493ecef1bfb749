/*
 * Scales an object from flat to a height of 0.75 after show() is called, easing a tenth of the way
 * each frame. The scaling is frozen while liveManager reports a pause.
 */
using UnityEngine;

public class livescreenScript : MonoBehaviour {

    private liveManager _manager;
    private float currentS;
    private float targetS;
    private bool isScaling;

	void Start () {
        // Requires an object tagged "manager" that has liveManager.
        _manager = GameObject.FindWithTag("manager").GetComponent<liveManager>();
        currentS = 0f;
        targetS = 0f;
        // It starts at zero scale, so it is invisible until show() is called.
        transform.localScale = Vector3.one * currentS;
	}
	
	void Update () {
        if (_manager.isPausing()) { return; }
        if (isScaling) {
            // Snaps when within 0.01; this frame then clears isScaling and the smoothing leaves
            // the value unchanged.
            if (Mathf.Abs(currentS - targetS) < 0.01f) {
                currentS = targetS;
            }
            if (currentS == targetS) { isScaling = false; }
            // This runs per frame, not per second. Starting from 0, the value is 0.075, then
            // 0.1425, and so on.
            currentS = currentS * 0.9f + targetS * 0.1f;
            transform.localScale = new Vector3(0.75f, currentS, 0.75f);
        }
	}

    public void show() {
        targetS = 0.75f;
        isScaling = true;
    }
}
