/*
 * Destroys its GameObject lifetime seconds after Start, one second by default.
 */
using UnityEngine;

public class autoDestuct : MonoBehaviour
{
	public float lifetime = 1;

	void Start()
	{
		Destroy(this.gameObject, lifetime);
	}
}
