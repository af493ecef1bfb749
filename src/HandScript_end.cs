/*
 * Snaps two sets of finger transforms to stored poses read from one flat table of Euler angles.
 * Start works out the size of one pose from the left finger count and applies pose 6 to both
 * hands. setHand can later switch either hand to another pose. Rotations are written at once with
 * no easing. The right hand reuses the same angles, mirrored, rather than reading its own table.
 */
using UnityEngine;

public class HandScript_end : MonoBehaviour
{
	private enum enumHandType
	{
		circle, chop, v, focus, thumbup, punch, open, idle
	}

	public Transform[] fingersL;
	public Transform[] fingersR;

	/// <summary>
	/// Poses are stored back to back, each as three angles (x, y, z) per finger in finger order,
	/// and pose n starts at n * transformCount. This table and the finger arrays must therefore
	/// agree in length and order.
	/// </summary>
	private static float[] handRotation = new float[]
	{
		1.202325f,10.50403f,6.529205f,354.6039f,7.325349f,74.43935f,342.2942f,11.59251f,56.00047f,0f,0f,0f,0f,0f,0f,0f,0f,0f,0f,0f,9.416496f,0f,0f,15.7846f,0f,0f,0f,0f,0f,12.71707f,0f,0f,4.528811f,0f,0f,0f,0f,0f,355.2222f,16.47094f,5.727761f,20.09739f,4.754356f,331.2458f,310.9618f,
		0f,-4.59729f,-4.204773f,0f,0f,-3.390625f,0f,0f,0f,0f,0f,-3.773193f,0f,0f,-2.268311f,0f,0f,0f,0f,3.53392f,-4.606323f,0f,0f,-2.315613f,0f,0f,0f,-0.360672f,5.894135f,-7.016968f,0f,0f,-1.687561f,0f,0f,0f,-74.47205f,-141.5616f,156.8158f,-3.256287f,5.400162f,9.276276f,-13.60699f,1.652161f,5.772125f,
		0f,8.637756f,0f,0f,0f,0f,0f,0f,0f,0f,-14.20392f,0f,0f,0f,0f,0f,0f,0f,-4.938538f,-18.40137f,69.7562f,0f,0f,112.0993f,0f,0f,9.610229f,-6.547302f,-14.04178f,80.02065f,-9.910828f,-26.00983f,88.00092f,-4.402267f,-2.774918f,32.27048f,-5.130005f,-12.85413f,-3.130188f,43.67799f,-39.24298f,9.393616f,34.83301f,-38.33157f,3.045853f,
		0f,0f,0f,0f,0f,0f,0f,0f,0f,-2.226929f,1.980927f,76.10661f,0f,0f,94.08203f,0f,0f,78.57451f,-6.709656f,1.689575f,75.83105f,0f,0f,102.3073f,0f,0f,76.06175f,-10.9328f,11.11324f,78.44128f,0f,0f,94.88217f,0f,0f,66.19089f,-43.41235f,15.92734f,10.64873f,0f,0f,0f,-2.563477f,26.98604f,-0.275589f,
		0f,0f,79.84058f,0f,0f,115.3902f,0f,0f,81.08684f,-2.226929f,1.980927f,76.10661f,0f,0f,94.08203f,0f,0f,78.57451f,-6.709656f,1.689575f,75.83105f,0f,0f,102.3073f,0f,0f,76.06175f,-10.9328f,11.11324f,78.44128f,0f,0f,94.88217f,0f,0f,66.19089f,-43.41235f,15.92734f,10.64873f,0f,0f,0f,-2.563477f,26.98604f,-0.275589f,-1.428101f,3.045853f,94.73848f,0.3966217f,1.354324f,118.2968f,0f,
		0f,81.08684f,-2.226929f,1.980927f,95.88736f,0f,0f,94.08203f,0f,0f,78.57451f,-6.709656f,1.689575f,95.94043f,0f,0f,102.3073f,0f,0f,76.06175f,-10.9328f,11.11324f,90.36655f,-6.280029f,-0.5385742f,94.91173f,0f,0f,66.19089f,-23.3885f,-14.65771f,26.26341f,1.038483f,-71.14032f,-18.57857f,7.646988f,-4.017242f,-45.64784f,
		0f,0f,0f,0f,0f,0f,0f,0f,0f,0f,-7.790573f,0f,0f,0f,0f,0f,0f,0f,0.957077f,-15.89392f,-0.2644501f,0f,0f,0f,0f,0f,0f,0.4700317f,-28.98834f,-0.4298096f,0f,0f,0f,0f,0f,0f,-25.27008f,17.94011f,-1.237f,-22.61536f,
		0f,0f,0f,0f,0f,0f,0f,0f,0f,0f,0f,0f,0f,0f,0f,0f,0f,0f,0f,0f,0f,0f,0f,0f,0f,0f,0f,0f,0f,0f,0f,0f,0f,0f,0f,0f,0f,0f,0f,0f,0f,0f,0f,0f,0f,0f,0f,0f,0f,0f,0f,0f
	};

	private int transformCount;

	void Start()
	{
		// Size of one pose in handRotation. The right hand reuses it, so fingersR needs the same
		// length as fingersL; for example, 15 fingers give a size of 45.
		transformCount = fingersL.Length * 3;

		setHand(6, true);
		setHand(6, false);
	}

	/// <summary>
	/// signID * transformCount plus three times the finger count must stay inside the table. A call
	/// before Start sees a size of zero, so every pose then reads from the start of the table.
	/// </summary>
	public void setHand(int signID, bool isLeft)
	{
		if (isLeft) {
			for (int i = 0 ; i < fingersL.Length ; i ++) {
				fingersL[i].localRotation = Quaternion.Euler(handRotation[signID * transformCount + i * 3], handRotation[signID * transformCount + i * 3 + 1], handRotation[signID * transformCount + i * 3 + 2]);
			}
		}
		else {
			for (int i = 0 ; i < fingersR.Length ; i ++) {
				// Mirrors the left pose for the right hand by keeping x and negating y and z, so
				// (10, 20, 30) becomes (10, -20, -30).
				fingersR[i].localRotation = Quaternion.Euler(handRotation[signID * transformCount + i * 3], handRotation[signID * transformCount + i * 3 + 1] * -1, handRotation[signID * transformCount + i * 3 + 2] * -1);
			}
		}
	}
}
