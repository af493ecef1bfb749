/*
 * Holds four components. UIpartsScript slides an object into place over a fixed fifteen-frame
 * schedule, and UIpopScript scales an object up or down through a percentage table. circleScript
 * grows an object toward a scale and then removes it. HandScript blends both hands' finger bones
 * between poses on cue times tied to the manager's clock. Only HandScript checks liveManager's
 * pause state; the other three keep animating while paused.
 */
using UnityEngine;

public class UIpartsScript : MonoBehaviour {
  private float targetX;
  private float targetY;
  public float x;
  public float y;

  private float difX;
  private float difY;

  /// <summary>
  /// Per-frame fractions, in hundredths, of the distance to move. They sum to 100, so fifteen
  /// frames cover the whole gap. For example, moving from an x of 0 to a target of 200 gives difX
  /// 2, so the first frame moves 30 and each of the last four moves 2.
  /// </summary>
  private static float[] frameRatio = new float[]{15, 15, 10, 10, 10, 8, 8, 8, 4, 4, 4, 1, 1, 1, 1};
  private int frame;
  private bool isFixed;
  private bool willDestroy;

  public float rotation;

  public bool lockX;
  public bool lockY;

  public float delay;


  /// <summary>
  /// Takes the object's current position as the end point and moves the object to the x and y
  /// fields as the start, so x and y must be set beforehand. Locked axes start at the target and
  /// stay there.
  /// </summary>
  public void init() {
    targetX = this.transform.position.x;
    targetY = this.transform.position.y;

    difX = (targetX - x)/100;
    difY = (targetY - y)/100;


    if (lockX) x = targetX;
    if (lockY) y = targetY;

    this.transform.position = new Vector3(x, y, this.transform.position.z);
  }

  /// <summary>
  /// Sizes the steps from the current position toward (toX, toY), restarts the fifteen-frame
  /// schedule and marks the object for destruction when it ends. Locked axes are held at the
  /// position the object had at this call.
  /// </summary>
  public void slideOut(float toX, float toY) {
    difX = (toX - transform.position.x)/100;
    difY = (toY - transform.position.y)/100;

    targetX = toX;
    targetY = toY;

    targetX = this.transform.position.x;
    targetY = this.transform.position.y;

    if (lockX) x = targetX;
    if (lockY) y = targetY;

    this.transform.position = new Vector3(x, y, this.transform.position.z);
    isFixed = false;
    willDestroy = true;
    frame = 0;
  }

  /// <summary>
  /// Advances one step at once, ignoring delay and rotation. It must not run once the schedule has
  /// finished, because frame would then index past the table.
  /// </summary>
  public void forceUpdate() {
    Debug.Log("forceUpdate");
    x += difX * frameRatio[frame];
    y += difY * frameRatio[frame];

    if (lockX) x = targetX;
    if (lockY) y = targetY;

    frame++;
    if (frame >= frameRatio.Length) {
      isFixed = true;
      if (willDestroy) Destroy(this.gameObject);
    }

    this.transform.position = new Vector3(x, y, this.transform.position.z);
  }

  void Update () {
    // Rotation runs every frame, even while delay counts down or after the slide has finished.
    if (rotation != 0) this.transform.Rotate(Vector3.forward, rotation);
    if (isFixed) return;

    if (delay > 0) {
      delay -= Time.deltaTime;
      return;
    }



    x += difX * frameRatio[frame];
    y += difY * frameRatio[frame];

    if (lockX) x = targetX;
    if (lockY) y = targetY;

    frame++;
    if (frame >= frameRatio.Length) {
      isFixed = true;
      if (willDestroy) Destroy(this.gameObject);
    }

    this.transform.position = new Vector3(x, y, this.transform.position.z);
  }
}

public class UIpopScript : MonoBehaviour {
  /// <summary>
  /// Scale in percent per frame: it rises from 0 past full size to 105, then settles at 100.
  /// Popping up plays the table forward once, and PopOut plays it backward from the last entry.
  /// </summary>
  private static float[] frameRatio = new float[]{0, 15, 30, 45, 55, 65, 83, 91, 99, 105, 104, 103, 102, 101, 100, 99, 100};
  private int frame;
  public bool isPopUp;
  public float delay;

  void Start() {
    frame = 0;
    this.transform.localScale = Vector3.one * frameRatio[frame] * 0.01f;
  }

  public void PopOut() {
    frame = frameRatio.Length - 1;
    isPopUp = false;
  }

  void Update () {
    if (delay > 0) {
      delay -= Time.deltaTime;
      return;
    }

    if (isPopUp) {
      if (frame >= frameRatio.Length) return;
      this.transform.localScale = Vector3.one * frameRatio[frame] * 0.01f;
      frame++;
    }
    else {
      // Destroy takes effect at the end of the frame, so this frame still applies entry 0, which
      // is zero scale. An instance left with isPopUp false removes itself as soon as its delay
      // ends.
      if (frame <= 0) Destroy(gameObject);
      this.transform.localScale = Vector3.one * frameRatio[frame] * 0.01f;
      frame--;
    }
  }
}

public class circleScript : MonoBehaviour {
public bool isBody;

public float startScale;
public float endScale;



  /// <summary>
  /// Non-body instances ignore the inspector values and always grow from 0 to 1.05.
  /// </summary>
  void Start() {
    if (isBody) this.transform.localScale = Vector3.one * startScale;
    else {
      this.transform.localScale = Vector3.zero;
      startScale = 0;
      endScale = 1.05f;
    }
  }

  void Update () {
    // Closes ten percent of the remaining gap each frame. From 0 toward 1.05 it passes the 99%
    // cutoff after 44 frames, because 0.9 to the 44th power is under 0.01 and 0.9 to the 43rd is
    // not.
    startScale = startScale * 0.9f + endScale * 0.1f;

    if (startScale > 0) this.transform.localScale = Vector3.one * startScale;
    else this.transform.localScale = Vector3.zero;

    // A body instance that starts above 99% of a positive endScale is destroyed on its first
    // frame.
    if (startScale > endScale * 0.99f) Destroy(this.gameObject);
  }
}


public class HandScript : MonoBehaviour {
	private enum enumHandType{
		circle, chop, v, focus, thumbup, punch, open, idle
	}

	/// <summary>
	/// Seconds subtracted from the manager's masterTime before it is compared with the cue times.
	/// </summary>
	private const float bgmOffset = 7;

	private liveManager _manager;

	public Transform[] fingersL;
	public Transform[] fingersR;

	/// <summary>
	/// Cue times in seconds. tl_L pairs with id_L, and tl_R with id_R, by position, and each id is
	/// the pose applied at that time. Times must stay in ascending order, because cues are used one
	/// after another.
	/// </summary>
	private static float[] tl_L = new float[]{-0.05f, 17.05f, 17.35f, 19.55f, 19.95f, 21.15f, 21.45f, 23.05f, 23.35f, 29.75f, 30.05f, 34.55f, 34.85f, 36.95f, 40.25f, 40.55f, 42.05f, 46.95f, 47.95f, 48.75f, 50.55f, 56.65f, 59.65f, 63.65f, 65.05f, 66.15f, 66.65f, 67.05f, 67.45f, 67.85f, 68.25f, 69.65f, 70.05f, 70.45f, 70.85f, 71.25f, 71.65f, 73.35f, 79.05f, 80.65f};
	private static int[] id_L = new int[]{1, 5, 6, 5, 1, 5, 6, 5, 1, 5, 6, 5, 6, 5, 5, 6, 5, 6, 1, 5, 5, 6, 5, 1, 6, 5, 6, 5, 6, 5, 6, 5, 6, 5, 6, 5, 6, 5, 5, 1};
	private static float[] tl_R = new float[]{-0.05f, 14.45f, 16.05f, 16.35f, 19.55f, 19.95f, 21.15f, 21.45f, 23.05f, 23.35f, 30.85f, 31.15f, 36.95f, 39.65f, 42.35f, 46.95f, 47.95f, 50.55f, 53.25f, 53.95f, 56.65f, 59.65f, 63.25f, 65.05f, 66.15f, 66.65f, 67.05f, 67.45f, 67.85f, 68.25f, 69.65f, 70.05f, 70.45f, 70.85f, 71.25f, 71.65f, 73.65f, 77.15f, 78.05f, 79.65f, 80.65f};
	private static int[] id_R = new int[]{0, 6, 5, 6, 5, 1, 5, 6, 5, 1, 5, 6, 5, 6, 5, 6, 1, 5, 4, 5, 6, 5, 1, 6, 5, 6, 5, 6, 5, 6, 5, 6, 5, 6, 5, 6, 5, 3, 2, 5, 0};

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

	void Start () {
		_manager = GameObject.FindWithTag("manager").GetComponent<liveManager>();

		transformCount = fingersL.Length * 3;

		// All four arrays are sized by the left finger count and must exist before setHand fills
		// them below; fingersR must have the same length.
		currentQL = new Quaternion[fingersL.Length];
		currentQR = new Quaternion[fingersL.Length];
		tgtQL = new Quaternion[fingersL.Length];
		tgtQR = new Quaternion[fingersL.Length];

		setHand(5, true);
		setHand(0, false);
	}

	void LateUpdate () {
		if (_manager.isPausing()) return;
		for (int i = 0 ; i < fingersR.Length ; i ++) {
			// Each unpaused frame closes ten percent of the remaining angle toward each target, so
			// a new pose blends in rather than snapping.
			currentQR[i] = Quaternion.Lerp(currentQR[i], tgtQR[i], 0.1f);
			fingersR[i].localRotation = currentQR[i];

			currentQL[i] = Quaternion.Lerp(currentQL[i], tgtQL[i], 0.1f);
			fingersL[i].localRotation = currentQL[i];
		}

		// At most one cue per hand is taken per frame, so cues passed in a time jump are applied
		// on following frames. For example, a masterTime of 24.5 gives 17.5, past the left cues at
		// -0.05, 17.05 and 17.35, so these three are applied over three frames.
		if (fL < tl_L.Length &&  _manager.masterTime - bgmOffset >= tl_L[fL]) {
			setHand(id_L[fL], true);
			fL ++;
		}

		if (fR < tl_R.Length &&  _manager.masterTime - bgmOffset >= tl_R[fR]) {
			setHand(id_R[fR], false);
			fR ++;
		}
	}

	private Quaternion[] currentQL;
	private Quaternion[] currentQR;
	private Quaternion[] tgtQL;
	private Quaternion[] tgtQR;

	private int fL;
	private int fR;

	public void setHand(int signID, bool isLeft) {
		if (isLeft) {
			for (int i = 0 ; i < fingersL.Length ; i ++) {
				// Capturing the present rotation lets the blend in LateUpdate start from where the
				// finger is now, even partway through an earlier blend.
				currentQL[i] = fingersL[i].localRotation;
				tgtQL[i] = Quaternion.Euler(handRotation[signID * transformCount + i * 3], handRotation[signID * transformCount + i * 3 + 1], handRotation[signID * transformCount + i * 3 + 2]);
			}
		}
		else {
			for (int i = 0 ; i < fingersR.Length ; i ++) {
				currentQR[i] = fingersR[i].localRotation;
				tgtQR[i] = Quaternion.Euler(handRotation[signID * transformCount + i * 3], handRotation[signID * transformCount + i * 3 + 1] * -1, handRotation[signID * transformCount + i * 3 + 2] * -1);
			}
		}
	}
}
