/*
 * Runs the stage's intro script. Once shown, it adds unpaused time to t and, at fixed times, tells
 * each wall ring and floor ring to start its own spin-in animation. The step counter f makes each
 * cue fire once and in order. setColor recolours all seven rings by moving their texture offset to
 * a cell chosen by id. The liveManager found by the "manager" tag supplies the pause state.
 */
using UnityEngine;

public class mikuStageScript : MonoBehaviour {

	private liveManager _manager;

	public Material stageMat;

	public GameObject floorRing_Inner;
	public GameObject floorRing_Middle;
	public GameObject floorRing_Outer;
	public GameObject floorRing_SupermeOuter;
	
	public GameObject wallRing_A;
	public GameObject wallRing_B;
	public GameObject wallRing_Dash;

	// Use this for initialization
	void Start () {

		_manager = GameObject.FindWithTag ("manager").GetComponent<liveManager>();

		show ();
	}
	
	private bool isShowing;
	float t;
	int f;

	// Update is called once per frame
	void Update () {
	
		// While paused, t stops growing, so every later cue is delayed by the length of the pause.
		if (_manager.isPausing ()) {
			return;
		}

		if (isShowing) {
			
			t += Time.deltaTime;
			
			// Cues are tested from latest to earliest, and each also needs f to equal its step, so
			// at most one cue fires per frame. Two cues that fall due in the same frame fire on
			// consecutive frames. After 19 seconds timing stops.
			if (t >= 19f) {
				
				isShowing = false;
				
			} else if (t >= 5.7f && f == 6) {
				
				floorRing_SupermeOuter.GetComponent<mikuStageScript_ring>().show(false);
				f++;			
				
			} else if (t >= 5.2f && f == 5) {
				
				floorRing_Outer.GetComponent<mikuStageScript_ring>().show(true);
				f++;
				
			} else if (t >= 4.2f && f == 4) {
				
				floorRing_Middle.GetComponent<mikuStageScript_ring>().show(false);
				f++;
				
			} else if (t >= 3.7f && f == 3) {
				
				floorRing_Inner.GetComponent<mikuStageScript_ring>().show(false);
				f++;
				
			} else if (t >= 2.8f && f == 2) {
				
				f++;
				
				wallRing_A.GetComponent<mikuStageScript_wall>().show(1);
				
			} else if (t >= 1.1f && f == 1) {
				
				f++;
				
				wallRing_B.GetComponent<mikuStageScript_wall>().show(2);
				
			} else if (t >= 0f && f == 0) {
				
				f++;
				
				wallRing_Dash.GetComponent<mikuStageScript_wall>().show(0);
			}
		}
	}

	public void setColor(int id) {
		// Only the x offset depends on id, moving 0.0390625 per step; for example, id 2 gives
		// 0.01220703 + 0.078125 = 0.09033203, with y fixed at 0.1069336.
		floorRing_Inner.GetComponent<uvScript>().setUV (0.01220703f + 0.0390625f * id, 0.1069336f);
		floorRing_Middle.GetComponent<uvScript>().setUV (0.01220703f + 0.0390625f * id, 0.1069336f);
		floorRing_Outer.GetComponent<uvScript>().setUV (0.01220703f + 0.0390625f * id, 0.1069336f);
		floorRing_SupermeOuter.GetComponent<uvScript>().setUV (0.01220703f + 0.0390625f * id, 0.1069336f);
		wallRing_A.GetComponent<uvScript>().setUV (0.01220703f + 0.0390625f * id, 0.1069336f);
		wallRing_B.GetComponent<uvScript>().setUV (0.01220703f + 0.0390625f * id, 0.1069336f);
		wallRing_Dash.GetComponent<uvScript>().setUV (0.01220703f + 0.0390625f * id, 0.1069336f);
	}

	/// <summary>
	/// t and f are not reset, so a second call resumes timing and does not repeat cues that already
	/// fired.
	/// </summary>
	public void show() {
		isShowing = true;
	}
}
