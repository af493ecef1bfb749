/*
 * Runs a timed build-up on an arena: the floor widens, then rises, then the misc objects switch on
 * and every screen is shown. fade destroys the screens, runs the floor's shrink steps and finally
 * destroys this object. Pausing freezes the timer.
 */
using UnityEngine;

public class arenaScript : MonoBehaviour
{
	private liveManager _manager;

	public GameObject arena_floor;
	public GameObject[] screen;
	public GameObject[] misc;

	/// <summary>
	/// t counts unpaused seconds since the current sequence began, and f is the index of the next
	/// step to fire.
	/// </summary>
	private float t = 0;
	private int f;
	private bool isFading;

	// Use this for initialization
	void Start()
	{
		enableMisc(false);

		_manager = GameObject.FindWithTag("manager").GetComponent<liveManager>();
	}

	void enableMisc(bool val) {
		for (int i = 0 ; i < misc.Length ; i ++) misc[i].SetActive(val);
	}

	private float currentS = 1;

	// Update is called once per frame
	void Update()
	{
		if (_manager.isPausing()) return;
		t += Time.deltaTime;
		if (isFading) {
			// Steps are tested from last to first and each needs its own value of f. At most one
			// fires per frame, so they keep their order even after a long frame.
			if (t >= 2 && f == 2) {
				Destroy(this.gameObject);
				f ++;
			}
			else if (t >= 0.75f && f == 1) {
				arena_floor.GetComponent<arenaScript_floor>().scaleXZ(0);
				f ++;
			}
			else if (t >= 0 && f == 0) {
				arena_floor.GetComponent<arenaScript_floor>().scaleY(0.01f);
				f ++;
			}
		}
		else {
			if (t >= 15 && f == 4) {
				f ++;

			}
			else if (t >= 1.3f && f == 3) {
				enableMisc(true);
				for (int i = 0 ; i < screen.Length ; i ++) screen[i].GetComponent<livescreenScript>().show();

				f ++;

			}
			else if (t >= 0.8f && f == 2) {
				f ++;
			}
			else if (t >= 0.5f && f == 1) {
				arena_floor.GetComponent<arenaScript_floor>().scaleY(1);
				f ++;
			}
			else if (t >= 0 && f == 0) {
				arena_floor.GetComponent<arenaScript_floor>().scaleXZ(1);
				f ++;
			}
		}
	}

	public void fade() {
		for (int i = 0 ; i < screen.Length ; i ++) Destroy(screen[i]);
		// Resetting t and f makes the fade steps time themselves from this call.
		f = 0; t = 0; arena_floor.GetComponent<arenaScript_floor>().hide();
		isFading = true;
	}
}
