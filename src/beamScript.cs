/*
 * At start and then every span seconds, sets all beams to a fixed visible scale and hides one
 * randomly chosen pair by giving it zero scale.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class beamScript : MonoBehaviour
{
	private liveManager _manager;
	public GameObject[] beam;
	public float span;

	private float t;
	private int f;

	private static Vector3 visibleScale = new Vector3(5, 5, 300);

	IEnumerator Start()
	{
		_manager = GameObject.FindWithTag("manager").GetComponent<liveManager>();
		f = Random.Range(0, 3);
		updateBeam();
		while (true) {
			yield return new WaitForSeconds(span);
			// A paused interval skips its change, but the waiting goes on.
			if (_manager.isPausing()) continue;
			f = Random.Range(0, 3);
			updateBeam();
		}
	}

	void updateBeam() {
		for (int i = 0 ; i < beam.Length ; i ++) {
			beam[i].transform.localScale = visibleScale;
		}

		// f is 0, 1 or 2, so beam needs at least six entries; entries 2f and 2f+1 are the ones
		// hidden.
		beam[f * 2].transform.localScale = Vector3.zero;
		beam[f * 2 + 1].transform.localScale = Vector3.zero;
	}
}
