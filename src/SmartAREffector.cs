/*
 * Places its own GameObject at the pose that a SmartARController reports for one target id, and
 * can show recognized landmarks as colored spheres. It finds the first controller in the scene and
 * passes a RecognitionResult whose landmark and init-point pointers refer to buffers this
 * component allocates. Each Update refreshes that result for targetID. Poses are scaled by a
 * thousand times the main camera's near clip plane and offset from the position of the object
 * named "SmartAR Target", captured once in Start.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;
using smartar;
using Vector3 = UnityEngine.Vector3;
using Quaternion = UnityEngine.Quaternion;

public class SmartAREffector : MonoBehaviour {

	public string targetID;

	SmartARController smartARController_;
	RecognitionResult result_;

	float nearClipPlane_;

	/// <summary>
	/// Must be set before Awake, because the spheres are created only there.
	/// </summary>
	public bool getLandmark_ = false;

	IntPtr landmarkBuffer_ = IntPtr.Zero;
	IntPtr initPointBuffer_ = IntPtr.Zero;
    

	/// <summary>
	/// A snapshot of a transform taken in Start; later moves of the source object are not seen.
	/// </summary>
	struct TransformData
	{
		public Vector3 position ;
		public Quaternion rotation ;

		public Vector3 localPosition ;
		public Vector3 localScale ;
		public Quaternion localRotation ;

		public void copyData(Transform transform) {
			
			position = transform.position;
			rotation = transform.rotation;

			localPosition = transform.localPosition;
			localScale = transform.localScale;
			localRotation = transform.localRotation;
		}
	}
	TransformData cameraTransform_ = new TransformData();
	TransformData targetTransform_ = new TransformData();
	
	/// <summary>
	/// One slot per possible landmark. The slots stay null unless getLandmark_ was true at Awake.
	/// </summary>
	GameObject[] landmarkObjects_ = new GameObject[Recognizer.MAX_NUM_LANDMARKS];

	/// <summary>
	/// Returns the live array, or null when landmarks are off.
	/// </summary>
	public GameObject[] getLandmarks() {
		return getLandmark_ ? landmarkObjects_ : null;
	}

	/// <summary>
	/// A non-zero landmarkBuffer_ doubles as the "already created" flag. Spheres start hidden at
	/// scale 5, and Update shows them.
	/// </summary>
	void DoCreate () {

		if (landmarkBuffer_ != IntPtr.Zero) {
			return;
		}

		landmarkBuffer_
			= Marshal.AllocCoTaskMem (Marshal.SizeOf (typeof(Landmark)) * Recognizer.MAX_NUM_LANDMARKS);

		initPointBuffer_
			= Marshal.AllocCoTaskMem (Marshal.SizeOf (typeof(InitPoint)) * Recognizer.MAX_NUM_INITIALIZATION_POINTS);

		if (getLandmark_) {
			for (int i = 0; i < Recognizer.MAX_NUM_LANDMARKS; i++) {
				
				landmarkObjects_ [i] = new GameObject ();

				landmarkObjects_ [i] 
                    = GameObject.CreatePrimitive (PrimitiveType.Sphere);
				landmarkObjects_ [i].transform.localScale 
                    = new Vector3 (5f, 5f, 5f);
				landmarkObjects_ [i].SetActive (false);
            }
        }
    }

    /// <summary>
    /// Runs from Start and from every OnGUI until a controller is found, so a controller that
    /// appears later is picked up. If several exist, the first one found is used.
    /// </summary>
    void DoEnable () {
        if (smartARController_ != null) {
            return;
        }

        SmartARController[] smartARControllers 
            = (SmartARController[])FindObjectsOfType(typeof(SmartARController));

        if(smartARControllers != null && smartARControllers.Length > 0){
            smartARController_ = smartARControllers [0];
        }

        // The result points at this component's buffers, so the native side fills these rather
        // than the controller's.
        result_ = default(RecognitionResult);
        result_.maxLandmarks_ = Recognizer.MAX_NUM_LANDMARKS;
        result_.landmarks_ = landmarkBuffer_;

        result_.maxInitPoints_ = Recognizer.MAX_NUM_INITIALIZATION_POINTS;
        result_.initPoints_ = initPointBuffer_;


    }

    void DoDisable () {
    }

    /// <summary>
    /// The zeroed pointer guards repeated calls, such as on quit and then destroy.
    /// </summary>
    void DoDestroy () {
        if (landmarkBuffer_ == IntPtr.Zero) {
            return;
        }

        Marshal.FreeCoTaskMem (landmarkBuffer_);
        landmarkBuffer_ = IntPtr.Zero;
        
        Marshal.FreeCoTaskMem (initPointBuffer_);
        initPointBuffer_ = IntPtr.Zero;
    }

    void Awake () {
        DoCreate ();
	}

	void Start () {
        DoEnable ();
		cameraTransform_.copyData (GameObject.Find ("SmartAR Camera").transform);
		targetTransform_.copyData (GameObject.Find ("SmartAR Target").transform);
		// Sets the scale for result positions; for example, a near plane of 0.3 gives 300.
		nearClipPlane_ = Camera.main.nearClipPlane * 1000f;
	}
	
	void OnEnable () {
		
	}

    void OnDisable () {
        DoDisable ();
    }

    void OnDestroy () {
        DoDisable ();
        DoDestroy ();
    }

    void OnApplicationFocus(bool focus){
	}

    void OnApplicationPause(bool pause){
        DoDisable ();
	}

    void OnApplicationQuit () {
        DoDisable ();
        DoDestroy ();
	}

    void Update () {
        if (smartARController_ == null) {
            return;
        }

        if (!smartARController_.enabled_) {
            return;
        }

        smartARController_.GetResult (targetID, ref result_);

        if (result_.isRecognized_) {
            setPose (transform, result_);

            if (result_.numLandmarks_ > 0 && getLandmark_) {
                IntPtr ptr = result_.landmarks_;

                // Walks every slot: the first numLandmarks_ are placed and shown, and the rest are
                // hidden. The pointer advances one struct size per slot.
                for (int i = 0; i < result_.maxLandmarks_; ++i) {
                    Landmark landmark = (Landmark)Marshal.PtrToStructure (ptr, typeof(Landmark));

                    if (i < result_.numLandmarks_) {
                        // A landmark lies in the target's frame: turn and move it by the target's pose.
                        RecognitionResult landmarkResult = result_;
                        Vector3 offset = new Quaternion (result_.rotation_.x_, result_.rotation_.y_, result_.rotation_.z_, result_.rotation_.w_)
                            * new Vector3 (landmark.position_.x_, landmark.position_.y_, landmark.position_.z_);
                        landmarkResult.position_.x_ += offset.x;
                        landmarkResult.position_.y_ += offset.y;
                        landmarkResult.position_.z_ += offset.z;
                        setPose (landmarkObjects_ [i].transform, landmarkResult);

                        Color newColor;

                        // Colors by state: tracked green, lost red, suspended cyan, masked yellow,
                        // and any other state black.
                        switch (landmark.state_) {
                            case LandmarkState.LANDMARK_STATE_TRACKED:
                                newColor = new Color (0, 1, 0);
                                break;
                            case LandmarkState.LANDMARK_STATE_LOST:
                                newColor = new Color (1, 0, 0);
                                break;
                            case LandmarkState.LANDMARK_STATE_SUSPENDED:
                                newColor = new Color (0, 1, 1);
                                break;
                            case LandmarkState.LANDMARK_STATE_MASKED:
                                newColor = new Color (1, 1, 0);
                                break;
                            default:
                                newColor = new Color (0, 0, 0);
                                break;
                        }

                        landmarkObjects_ [i].renderer.material.SetColor ("_Color", newColor);
                        landmarkObjects_ [i].SetActive (true);
                    } else {
                        landmarkObjects_ [i].SetActive (false);
                    }

                    ptr = new IntPtr (ptr.ToInt64 () + Marshal.SizeOf (landmark));
        }
            }
        } else {
            // When nothing is recognized, every sphere is hidden.
            if (getLandmark_) {
                for (int i = 0; i < result_.maxLandmarks_; i++) {
                    landmarkObjects_ [i].SetActive (false);
        }
            }
        }
    }

    void OnGUI () {
        DoEnable();
    }

    /// <summary>
    /// Resets the rotation, then turns -90 degrees about y and 90 degrees about x in local space.
    /// The position is the captured target position plus the result position with y and z swapped,
    /// scaled by nearClipPlane_. The result quaternion is then multiplied on with its components
    /// reordered as (z, w, y, x).
    /// </summary>
    void setPose (Transform transformObject, RecognitionResult result) {
		transformObject.rotation = Quaternion.identity;
		transformObject.Rotate (new Vector3 (0f, -90f, 0f));
		transformObject.Rotate (new Vector3 (90f, 0f, 0f));


		transformObject.position
			= new Vector3 (targetTransform_.position.x + result.position_.x_ * nearClipPlane_,
			               targetTransform_.position.y + result.position_.z_ * nearClipPlane_,
				           targetTransform_.position.z + result.position_.y_ * nearClipPlane_);
		transformObject.rotation = transformObject.rotation * new Quaternion (result.rotation_.z_, result.rotation_.w_, result.rotation_.y_, result.rotation_.x_);
    }
}
