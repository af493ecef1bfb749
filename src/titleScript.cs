/*
 * Bobs mikuPlane up and down by 3 units around a fixed point, completing one sine cycle every 18
 * seconds.
 */
using UnityEngine;

public class titleScript : MonoBehaviour {

	public GameObject mikuPlane;

	// Use this for initialization
	void Start () {
	
	}
	
	float t;
	int f;

	// Update is called once per frame
	void Update () {
	
		t += Time.deltaTime;

		mikuPlane.transform.position = new Vector3 (-0.004546046f, -28.04231f + Mathf.Sin (Mathf.Deg2Rad * t * 20f) * 3f, 107.3092f);
	}
}
