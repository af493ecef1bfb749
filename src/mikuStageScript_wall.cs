/*
 * Animates one wall ring. After show, its scale eases from 9 down to 1 and its angle from -360 to
 * 0 degrees about an axis chosen by the show argument, closing 1% of the gap each frame.
 * additionalR adds a steadily growing extra spin on top. When the angle settles, showing ends and
 * the axis is switched to back or forward. From then on the ring keeps turning from the AR
 * parent's orientation by currentR plus additionalR.
 */
using UnityEngine;

public class mikuStageScript_wall : MonoBehaviour {

	private liveManager _manager;

	// Use this for initialization
	void Start () {

		_manager = GameObject.FindWithTag ("manager").GetComponent<liveManager>();

		transform.localScale = Vector3.zero;	
	}
	
	private bool isShowing;
	
	private float currentS;
	private float targetS;
	
	private float currentR;
	private float targetR;
	
	private Vector3 vec;
	
	private float additionalR = 1;

	// Update is called once per frame
	void Update () {

		if (_manager.isPausing ()) {
			return;
		}

		// Grows by 0.25 degrees on every unpaused frame, even before show, so the extra spin
		// depends on how long the object has been running.
		additionalR += 0.25f;

		if (isShowing) {
			
			// Showing ends as soon as the angle settles, even if the scale has not yet reached 1;
			// the scale then stays where it was.
			if (Mathf.Abs(currentR - targetR) < 0.01f) {
				
				currentR = targetR;
				
				isShowing = false;
				// The down axis used during the intro becomes back, and the other axes become
				// forward, which matches the axes that additionalR was applied about during the
				// intro.
				if (vec == Vector3.down) {
					vec = Vector3.back;
				} else {
					vec = Vector3.forward;
				}
				
			} else {
				
				currentR = currentR * 0.99f + targetR * 0.01f;
			}
			
			
			
			if (Mathf.Abs(currentS - targetS) < 0.02f) {
				
				currentS = targetS;
				
			} else {
				
				currentS = currentS * 0.99f + targetS * 0.01f;
			}
			
			transform.localScale = Vector3.one * currentS;
			
			transform.rotation = _manager.arParent.transform.rotation * Quaternion.AngleAxis(90.0f, Vector3.up) * Quaternion.AngleAxis(90.0f, Vector3.left);
			transform.rotation *= Quaternion.AngleAxis(currentR, vec);
			
			if (vec == Vector3.down) {
				
				transform.rotation *= Quaternion.AngleAxis(additionalR, Vector3.back);
				
			} else {
				
				transform.rotation *= Quaternion.AngleAxis(additionalR, Vector3.forward);
			}
			
		} else {
			
			transform.rotation = _manager.arParent.transform.rotation * Quaternion.AngleAxis(90.0f, Vector3.up) * Quaternion.AngleAxis(90.0f, Vector3.left);
			transform.rotation *= Quaternion.AngleAxis(currentR + additionalR, vec);
			// Rotate adds one degree after the rotation is rebuilt from scratch, so it is a fixed
			// offset and does not build up across frames.
			transform.Rotate(Vector3.up, 1.0f);
			
		}
	}

	/// <summary>
	/// 0 selects the forward axis, 1 selects up, and any other value selects down.
	/// </summary>
	public void show (int axis) {

			isShowing = true;
			
			if (axis == 0) {
				
				vec = Vector3.forward;
				
			} else if (axis == 1) {
				
				vec = Vector3.up;
				
			} else {
				
				vec = Vector3.down;
			}
			
			currentR = -360.0f;
			currentS = 9f;
			targetR = 0;
			targetS = 1f;
			
	}
}
