/*
 * Moves an off-screen camera on a fixed timeline read from liveManager.masterTime, measured from 7
 * seconds in. Each cue changes one or more targets: depth, height, or the sideways position of the
 * look-at point. Every unpaused frame the current values ease toward those targets. The camera
 * sits about 30000 units up and aims at lookAtDefault, which is repositioned each frame.
 */
using UnityEngine;

public class offscreenCameraScript : MonoBehaviour {

	public Transform lookAt;
	public GameObject lookAtDefault;

	private bool isLookAt;
	private liveManager _manager;

	int f;

	// Use this for initialization
	void Start () {

		_manager = GameObject.FindWithTag ("manager").GetComponent<liveManager>();

		tz = -25f;
		ty = -502.5224f;
		tr = 0;

		cz = tz;
		cy = ty;
		cr = tr;
	}
	
	float tz;
	float cz;
	
	float ty;
	float cy;
	
	float tr;
	float cr;
	
	// Update is called once per frame
	void Update () {

		if (_manager.isPausing ()) {
			return;
		}
	
		// Cues are tested latest first and gated by f, so each fires once and at most one fires
		// per frame; for example, the first cue fires once masterTime passes 20.9.
		if (_manager.masterTime - liveManager.bgmQue > 32.7f && f == 7) {
			
			tz = 0f;
			f++;
			
		} else if (_manager.masterTime - liveManager.bgmQue > 25.8f && f == 6) {
			
			tz = -89;
			f++;
			
		} else if (_manager.masterTime - liveManager.bgmQue > 24.8f && f == 5) {
			
			tz = -40f;
			f++;
			
		} else if (_manager.masterTime - liveManager.bgmQue > 23.4f && f == 4) {

			ty = -492.8f;
			tz = 12.34f;
			f++;
		
		} else if (_manager.masterTime - liveManager.bgmQue > 18.8f && f == 3) {

			tr = 0f;
			f++;
			
		} else if (_manager.masterTime - liveManager.bgmQue > 17.3f && f == 2) {
			
			tr = 68.48034f;
			f++;
			
		} else if (_manager.masterTime - liveManager.bgmQue > 16.2f && f == 1) {
			
			tr = -68.48034f;
			f++;
			
		} else if (_manager.masterTime - liveManager.bgmQue > 13.9f && f == 0) {
			
			tz = -41.75f;
			f++;
		}

		// Depth and height close 5% of the gap per frame and the look-at x only 2%, so sideways
		// pans are slower than moves in depth or height.
		cz = cz * 0.95f + tz * 0.05f;
		cy = cy * 0.95f + ty * 0.05f;
		cr = cr * 0.98f + tr * 0.02f;

		gameObject.transform.position = new Vector3 (0f, 30000f + cy, cz);
		
		lookAtDefault.transform.position = new Vector3(cr, 29502.09f, 105.245f);
		gameObject.transform.LookAt (lookAtDefault.transform);
	}
}
