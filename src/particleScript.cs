/*
 * Stops the particle emitter once lifetime_Emit seconds have passed and destroys the effect after
 * lifetime_Entity seconds.
 */
using UnityEngine;

public class particleScript : MonoBehaviour {
	public float lifetime_Emit;
	public float lifetime_Entity;

	// Update is called once per frame
	void Update () {
		if (lifetime_Emit>0.0f)
			lifetime_Emit -= Time.deltaTime;
		else
			particleEmitter.emit = false;
		if (lifetime_Entity>0.0f)
			lifetime_Entity -= Time.deltaTime;
		else
			Destroy(gameObject);
	}
}
