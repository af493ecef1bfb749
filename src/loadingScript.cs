/*
 * Rotates the object in fixed 22.5° steps about Z, one step every rotationSpan seconds, so sixteen
 * steps make a full turn.
 */
using UnityEngine;

public class loadingScript : MonoBehaviour {

    public float rotationSpan = 0.5f;

    private float angle;
    private float timer;
	
	// Update is called once per frame
	void Update () {
        // timer starts at 0, so the first step happens on the first frame.
        if (timer > 0f) { timer -= Time.deltaTime; return; }
        timer = rotationSpan;
        angle -= 22.5f;
        gameObject.transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
	}
}
