/*
 * While shown, cycles attention panels through the sprite helper: panel A, then panel B with a
 * rocking label. After B it returns to A, or, when isLiveAfter is set, moves to panel C with a
 * blinking label before returning to A. Each panel stays for changeT seconds, 4 by default. show
 * picks the starting panel and starts the timer. hide stops the cycle and deletes every element
 * any panel may have added.
 */
using UnityEngine;

public class attentionScript : MonoBehaviour
{
	public SpriteScript spr;
	public bool isLiveAfter;

	private float t;
	private float changeT = 4;
	/// <summary>
	/// Current panel: 0 is A, 1 is B and 2 is C; the timed switch below moves away from the panel
	/// named here.
	/// </summary>
	private int f;

	private float shakeSpeed = 2;
	private int revertFlag = 1;
	private float revertT;
	private float revertSpan = 0.2f;
	private bool isShow = false;

	// Update is called once per frame
	void Update()
	{
		if (!isShow) return;
		t -= Time.deltaTime;
		// When the countdown passes zero the panel is swapped, and t restarts at changeT.
		if (t < 0) {
			if (f == 0) {
				spr.popOutUI("lblAttentionA", 0f);
				spr.popOutUI("txtAttentionA", 0f);
				spr.addUI("lblAttentionB", "attention02", 360, 510, 0, 0, 0f, true, true, 0.3f);
				spr.addUI("txtAttentionB", "txtAttentionB", 360, 720, 0, 0, 0f, true, true, 0.5f);
				spr.rotateUI("lblAttentionB", shakeSpeed);
				revertT = revertSpan;
				revertFlag = 1;
				f ++;
			}
			else if (f == 1) {
				if (isLiveAfter) {
					spr.popOutUI("lblAttentionB", 0f);
					spr.popOutUI("txtAttentionB", 0f);
					spr.addUI("lblAttentionC1", "attention03A", 360, 510, 2, 0, 0f, true, true, 0.3f);
					spr.addUI("lblAttentionC2", "attention03B", 360, 510, 1, 0, 0f, true, true, 0.3f);
					spr.addUI("txtAttentionC", "txtAttentionC", 360, 720, 0, 0, 0f, true, true, 0.5f);
					revertT = 0;
					revertFlag = 1;
					f ++;

				}
				else {
					spr.popOutUI("lblAttentionB", 0f);
					spr.popOutUI("txtAttentionB", 0f);
					spr.addUI("lblAttentionA", "attention01", 360, 510, 2, 0, 0f, true, true, 0.3f);
					spr.addUI("txtAttentionA", "txtAttentionA", 360, 720, 0, 0, 0f, true, true, 0.5f);
					f = 0;
				}
			}
			else if (f == 2) {
				spr.popOutUI("lblAttentionC1", 0f);
				spr.popOutUI("lblAttentionC2", 0f);
				spr.popOutUI("txtAttentionC", 0f);
				spr.addUI("lblAttentionA", "attention01", 360, 510, 2, 0, 0f, true, true, 0.3f);
				spr.addUI("txtAttentionA", "txtAttentionA", 360, 720, 0, 0, 0f, true, true, 0.5f);
				f = 0;
			}
			t = changeT;
		}

		// While B is up, the sign of the label's rotation speed flips every revertSpan (0.2 s), so
		// it turns shakeSpeed one way, then the other.
		if (f == 1) {
			revertT -= Time.deltaTime;
			if (revertT < 0) {
				revertFlag *= -1;
				revertT = revertSpan;
				spr.rotateUI("lblAttentionB", shakeSpeed * revertFlag);
			}
		}

		// While C is up, revertFlag records whether the second C label is present. It is removed
		// after 0.8 s and restored after 0.2 s, so it blinks on a one-second cycle.
		if (f == 2) {
			revertT += Time.deltaTime;
			if (revertFlag == 0) {
				if (revertT > 0.2f) {
					revertFlag = 1;
					spr.addUI("lblAttentionC2", "attention03B", 360, 510, 1, 0, 0.0f, true, false, 0.0f);
					revertT = 0;
				}
			}
			else
			if (revertT > 0.8f) {
				revertFlag = 0;
				spr.deleteUI("lblAttentionC2");
				revertT = 0;
			}

		}
	}

	public void show() {
		isShow = true;

		if (isLiveAfter) {
			spr.addUI("lblAttentionC1", "attention03A", 360, 510, 2, 0, 0f, true, true, 0.1f);
			spr.addUI("lblAttentionC2", "attention03B", 360, 510, 1, 0, 0f, true, true, 0.1f);
			spr.addUI("txtAttentionC", "txtAttentionC", 360, 720, 0, 0, 0f, true, true, 0.3f);
			revertT = 0;
			revertFlag = 1;
			f = 2;
		}
		else {
			spr.addUI("lblAttentionA", "attention01", 360, 510, 2, 0, 0f, true, true, 0.1f);
			spr.addUI("txtAttentionA", "txtAttentionA", 360, 720, 0, 0, 0f, true, true, 0.3f);
			f = 0;
		}

		t = changeT;
	}

	public void hide() {
		isShow = false;
		spr.deleteUI("txtAttentionA");
		spr.deleteUI("lblAttentionA");

		spr.deleteUI("txtAttentionB");
		spr.deleteUI("lblAttentionB");

		spr.deleteUI("txtAttentionC");
		spr.deleteUI("lblAttentionC1");
		spr.deleteUI("lblAttentionC2");
	}
}
