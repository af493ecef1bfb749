/*
 * Eases an object's scale and height toward targets set by scaleXZ, scaleY and hide. Each unpaused
 * frame it closes ten percent of the remaining gap. It starts nearly flat: 0.01 across and 0.1
 * tall.
 */
using UnityEngine;

public class arenaScript_floor : MonoBehaviour
{
	private liveManager _manager;
	private float currentSY, targetSY;
	private float currentSXZ, targetSXZ;
	private float currentY, targetY;
	private bool isScaling;

	// Use this for initialization
	void Start()
	{
		_manager = GameObject.FindWithTag("manager").GetComponent<liveManager>();

		currentSY = 0.1f;
		currentSXZ = 0.01f;

		targetSY = 0.1f;
		targetSXZ = 0.01f;
	}

	// Update is called once per frame
	void Update()
	{
		if (_manager.isPausing()) return;
		if (isScaling) {
			// Snapping within 0.01 lets the ease finish; plain 10% steps would only approach the
			// target, and isScaling would never clear.
			if (Mathf.Abs(currentSY - targetSY) < 0.01f) currentSY = targetSY;
			if (Mathf.Abs(currentSXZ - targetSXZ) < 0.01f) currentSXZ = targetSXZ;
			if (currentSY == targetSY && currentSXZ == targetSXZ) isScaling = false;

			currentSY = currentSY * 0.9f + targetSY * 0.1f;
			currentSXZ = currentSXZ * 0.9f + targetSXZ * 0.1f;
			currentY = currentY * 0.9f + targetY * 0.1f;

			this.transform.localScale = new Vector3(currentSXZ, currentSY, currentSXZ);
			this.transform.localPosition = new Vector3(0, currentY, 0);
		}
	}

	public void scaleXZ(float val) {
		targetSXZ = val;
		isScaling = true;
	}

	public void scaleY(float val) {
		targetSY = val;
		isScaling = true;
	}

	public void hide() {
		// Only sets the height target. Height moves only while a scale change keeps isScaling set,
		// and the stop test ignores height.
		targetY = 2.072353f;
	}
}
