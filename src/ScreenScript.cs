/*
 * Opens and closes an object along its y axis, stepping 0.1 per unpaused frame, so each change
 * takes about ten frames; it opens itself on Start, and show and hide set the direction.
 */
using UnityEngine;

public class ScreenScript : MonoBehaviour
{
	private liveManager _manager;
	private float currentS;

	private bool isShowing;
	private bool isHiding;

	void Start()
	{
		_manager = GameObject.FindWithTag("manager").GetComponent<liveManager>();
		this.transform.localScale = Vector3.zero;
		isShowing = true;
	}

	void Update()
	{
		if (_manager.isPausing()) return;
		if (isShowing) {
			currentS += 0.1f;
			if (currentS >= 1) {
				currentS = 1;
				isShowing = false;
			}
		}

		if (isHiding) {
			currentS -= 0.1f;
			if (currentS <= 0) {
				currentS = 0;
				isHiding = false;
			}
		}

		// Multiplying by arParent's x scale makes the result follow that object's scaling.
		this.transform.localScale = new Vector3(1, currentS, 1) * _manager.arParent.transform.localScale.x;
	}

	public void show() {
		isShowing = true;
		isHiding = false;
	}
	public void hide() {
		isShowing = false;
		isHiding = true;
	}
}
