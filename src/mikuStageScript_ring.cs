/*
 * Animates one floor ring. It starts hidden at scale zero. After show, it eases its scale toward 1
 * and its tilt from -90 toward 270 degrees about a left or right axis, closing 2% of the gap each
 * frame, relative to the AR parent's rotation. Every unpaused frame it also adds one degree of
 * turn about its local up axis.
 */
using UnityEngine;

public class mikuStageScript_ring : MonoBehaviour {

	private liveManager _manager;

	// Use this for initialization
	void Start () {

		_manager = GameObject.FindWithTag ("manager").GetComponent<liveManager>();

		transform.localScale = Vector3.zero;	
		currentR = -90f;
		currentS = 0f;
		
		targetR = -90f;
		targetS = 0f;
	}
	
	private bool isShowing;

	private float currentS;
	private float targetS;
	
	private float currentR;
	private float targetR;
	
	private Vector3 vec;

	// Update is called once per frame
	void Update () {

		if (_manager.isPausing ()) {
			return;
		}
	
		if (isShowing) {
		
			// Snaps to the target within 0.5 degrees, because the 98/2 blend only approaches the
			// target and never reaches it exactly.
			if (Mathf.Abs(currentR - targetR) < 0.5f) {
				
				currentR = targetR;
				
			} else {
			
				currentR = currentR * 0.98f + targetR * 0.02f;
			}
			
			if (Mathf.Abs(currentS - targetS) < 0.02f) {
				
				currentS = targetS;
				
			} else {
			
				currentS = currentS * 0.98f + targetS * 0.02f;
			}
			
			transform.localScale = Vector3.one * currentS;
			transform.rotation = _manager.arParent.transform.rotation * Quaternion.AngleAxis(90.0f, Vector3.up) * Quaternion.AngleAxis(currentR, vec);
		}

		// While showing, the rotation is rebuilt every frame, so this adds a fixed one-degree
		// offset instead of building up; before show, it builds up on the ring while it is still
		// at scale zero.
		transform.localRotation *= Quaternion.AngleAxis(1.0f, Vector3.up);

	}
	
	public void show(bool isLeft) {

		isShowing = true;
		
		if (isLeft) {

			vec = Vector3.left;
			
		} else {

			vec = Vector3.right;
		}
		
		targetR = 270;
		targetS = 1f;
	}
}
