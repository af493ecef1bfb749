/*
 * Moves this object one unit per frame along x at a fixed height and depth, leftward when
 * isBrivivan is set and rightward otherwise, and destroys it once |x| passes 360.
 */
using UnityEngine;

public class logoTwinkleScript : MonoBehaviour {

	public bool isBrivivan; 
	
	float x;
	float y;

	// Use this for initialization
	private void Start () {
	
		if (isBrivivan) {
			
			x = 60.0f;
			y = 46.18817f;
			
		} else {

			x = -60.0f;
			y = 32.68262f;			
		}
	}
	
	// Update is called once per frame
	private void Update () {
		
		if (isBrivivan) {

			x -= 1;
			
		} else {
			
			x += 1;
		}
		
		transform.position = new Vector3(x,y,84.77432f);

		if (Mathf.Abs(x) > 360f) {
			
			Destroy (gameObject);
		}
	}
}
