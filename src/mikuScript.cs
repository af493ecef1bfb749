/*
 * Grows the object's uniform scale back to full size after hideAndShow shrinks it to zero, adding
 * 0.025 per frame, so a full regrow takes 40 frames; wink attaches a wink effect to the right
 * hand, and setTwinkle keeps one twinkle effect on either hand.
 */
using UnityEngine;

public class mikuScript : MonoBehaviour {

	public GameObject fx_twinkle;
	public GameObject fx_wink;
	public Transform leftHand;
	public Transform rightHand;

	private GameObject TwinkleInstance_L;
	private GameObject TwinkleInstance_R;

	
	private bool isShowing;
	private float currentSize;

	// Update is called once per frame
	void Update () {
	
		// The exact comparison holds because the growth step clamps currentSize to exactly 1.0;
		// before any hideAndShow call currentSize starts at 0, so the object also grows in on its
		// first frames.
		if (currentSize == 1.0f) {
			return;
		}

		currentSize += 0.025f;
		
		if (currentSize > 1.0f) {
			
			currentSize = 1.0f;
		}
		
		gameObject.transform.localScale = Vector3.one * currentSize;
	}
	
	public void hideAndShow () {
		
		gameObject.transform.localScale = Vector3.zero;
		isShowing = true;
		currentSize = 0.0f;
	}

	public void setTwinkle(bool val, bool isLeft) {

		// One twinkle a hand: a new one replaces that hand's last, and false removes it.
		Destroy(isLeft ? TwinkleInstance_L : TwinkleInstance_R);
		if (!val) {
			return;
		}

		GameObject newObj = Instantiate(fx_twinkle) as GameObject;
		newObj.transform.parent = isLeft ? leftHand : rightHand;
		newObj.transform.localPosition = Vector3.zero;
		if (isLeft) {
			TwinkleInstance_L = newObj;
		} else {
			TwinkleInstance_R = newObj;
		}
	}

	public void wink() {

		GameObject newObj = Instantiate(fx_wink) as GameObject;
		// Parenting first and then zeroing localPosition puts the effect at the hand's origin, so
		// it follows the hand.
		newObj.transform.parent = rightHand;
		newObj.transform.localPosition = Vector3.zero;
	}

}
