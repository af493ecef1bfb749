/*
 * Declares the plain data types, enums and listener interfaces used to exchange values with the
 * SmartAR recognition engine. They cover camera settings, image descriptions, recognition requests
 * and results, and callbacks. The structs hold only public fields. Raw pointers are stored as
 * System.IntPtr next to count fields. Within this namespace the names Vector2, Vector3, Quaternion
 * and Rect refer to the structs declared here, not to Unity's types.
 */
namespace smartar
{

public struct CameraArea {
	public float left_;

	public float top_;

	public float right_;

	public float bottom_;

	public float weight_;
}

/// <summary>
/// Receives a single success flag once an automatic camera adjustment completes.
/// </summary>
public interface CameraAutoAdjustListener {
	void OnAutoAdjust(bool success);
}

public struct CameraFpsRange {
	public float min_;

	public float max_;
}

public interface CameraImageListener {
	void OnImage(ImageHolder imageHolder, ulong timestamp);
}

public interface CameraShutterListener {
	void OnShutter();
}

/// <summary>
/// Vector3 and Quaternion here are this namespace's plain field structs, so Unity's math methods
/// cannot be used on them directly.
/// </summary>
public struct ChildTargetInfo {
	public Vector3 position_;

	public Quaternion rotation_;
}

/// <summary>
/// The disabled mode is 0, so a default-initialized value means disabled.
/// </summary>
public enum DenseMapMode {
	DENSE_MAP_DISABLE = 0,

	DENSE_MAP_SEMI_DENSE = 1
}

public enum ExposureMode {
	EXPOSURE_MODE_MANUAL = 0,

	EXPOSURE_MODE_CONTINUOUS_AUTO = 1
}

public enum Facing {
	FACING_BACK = 0,

	FACING_FRONT = 1
}

public enum FlashMode {
	FLASH_MODE_AUTO = 0,

	FLASH_MODE_OFF = 1,

	FLASH_MODE_ON = 2,

	FLASH_MODE_RED_EYE = 3,

	FLASH_MODE_TORCH = 4
}

public enum FocusMode {
	FOCUS_MODE_MANUAL = 0,

	FOCUS_MODE_CONTINUOUS_AUTO_PICTURE = 1,

	FOCUS_MODE_CONTINUOUS_AUTO_VIDEO = 2,

	FOCUS_MODE_EDOF = 3,

	FOCUS_MODE_FIXED = 4,

	FOCUS_MODE_INFINITY = 5,

	FOCUS_MODE_MACRO = 6
}

/// <summary>
/// Describes a frame without copying it: pixels_ is a raw pointer, and stride_ is stored separately
/// from width_ because a row may take more room than its visible pixels.
/// </summary>
public struct Image {
	public System.IntPtr pixels_;

	public int width_;

	public int height_;

	public int stride_;

	public ImageFormat format_;
}

public enum ImageFormat {
	IMAGE_FORMAT_L8 = 0,

	IMAGE_FORMAT_YCRCB420 = 1,

	IMAGE_FORMAT_YCBCR420 = 2,

	IMAGE_FORMAT_RGBA8888 = 3,

	IMAGE_FORMAT_JPEG = 4
}

/// <summary>
/// Pairs a numeric id with a 2D position of this namespace's Vector2 type.
/// </summary>
public struct InitPoint {
	public uint id_;

	public Vector2 position_;
}

public struct Landmark {
	public uint id_;

	public LandmarkState state_;

	public Vector3 position_;
}

public enum LandmarkState {
	LANDMARK_STATE_TRACKED = 0,

	LANDMARK_STATE_LOST = 1,

	LANDMARK_STATE_SUSPENDED = 2,

	LANDMARK_STATE_MASKED = 3
}

/// <summary>
/// Shares its name with Unity's Quaternion but stores w first and has no methods; converting to
/// Unity's type must be done field by field.
/// </summary>
public struct Quaternion {
	public float w_;

	public float x_;

	public float y_;

	public float z_;
}

public enum RecognitionMode {
	RECOGNITION_MODE_TARGET_TRACKING = 0,

	RECOGNITION_MODE_SCENE_MAPPING = 1
}

/// <summary>
/// The num fields give how many entries lie behind the matching IntPtr fields, and image_ describes
/// the frame to recognize.
/// </summary>
public struct RecognitionRequest {
	public Image image_;

	public ulong timestamp_;

	public int numSensorStates_;

	public System.IntPtr sensorStates_;

	public int numTriangulateMasks_;

	public System.IntPtr triangulateMasks_;
}

/// <summary>
/// Each list in the result is a pointer with both a current count and a maximum count; both
/// tracking-state fields are present whichever recognition mode is in use.
/// </summary>
public struct RecognitionResult {
	public System.IntPtr target_;

	public bool isRecognized_;

	public Vector3 position_;

	public Quaternion rotation_;

	public ulong timestamp_;

	public Vector3 velocity_;

	public Vector3 angularVelocity_;

	public TargetTrackingState targetTrackingState_;

	public SceneMappingState sceneMappingState_;

	public int numLandmarks_;

	public int maxLandmarks_;

	public System.IntPtr landmarks_;

	public int numInitPoints_;

	public int maxInitPoints_;

	public System.IntPtr initPoints_;
}

public interface RecognizedListener {
	void OnRecognized(RecognitionResultHolder resultHolder);
}

/// <summary>
/// Uses integer edges, unlike CameraArea's float edges, and hides UnityEngine.Rect for code in this
/// namespace.
/// </summary>
public struct Rect {
	public int left_;

	public int top_;

	public int right_;

	public int bottom_;
}

/// <summary>
/// Each member's value equals its angle in degrees, so casting to int gives the angle.
/// </summary>
public enum Rotation {
	ROTATION_0 = 0,

	ROTATION_90 = 90,

	ROTATION_180 = 180,

	ROTATION_270 = 270
}

public enum SceneMappingInitMode {
	SCENE_MAPPING_INIT_MODE_TARGET = 0,

	SCENE_MAPPING_INIT_MODE_HFG = 1,

	SCENE_MAPPING_INIT_MODE_VFG = 2,

	SCENE_MAPPING_INIT_MODE_SFM = 3,

	SCENE_MAPPING_INIT_MODE_DRY_RUN = 4
}

/// <summary>
/// IDLE is 0, so a default RecognitionResult reports scene mapping as idle.
/// </summary>
public enum SceneMappingState {
	SCENE_MAPPING_STATE_IDLE = 0,

	SCENE_MAPPING_STATE_SEARCH = 1,

	SCENE_MAPPING_STATE_TRACKING = 2,

	SCENE_MAPPING_STATE_LOCALIZE = 3,

	SCENE_MAPPING_STATE_LOCALIZE_IMPOSSIBLE = 4
}

public enum SearchPolicy {
	SEARCH_POLICY_FAST = 0,

	SEARCH_POLICY_PRECISIVE = 1
}

public interface SensorListener {
	void OnSensor(SensorState state);
}

public struct Size {
	public int width_;

	public int height_;
}

/// <summary>
/// IDLE is 0, so a default RecognitionResult reports target tracking as idle.
/// </summary>
public enum TargetTrackingState {
	TARGET_TRACKING_STATE_IDLE = 0,

	TARGET_TRACKING_STATE_SEARCH = 1,

	TARGET_TRACKING_STATE_TRACKING = 2
}

/// <summary>
/// Holds three 2D corner points; Triangle3 below is its 3D counterpart.
/// </summary>
public struct Triangle2 {
	public Vector2 p0_;

	public Vector2 p1_;

	public Vector2 p2_;
}

public struct Triangle3 {
	public Vector3 p0_;

	public Vector3 p1_;

	public Vector3 p2_;
}

/// <summary>
/// Like Vector3 below, this is a fields-only struct that stands in for the Unity type of the same
/// name inside this namespace.
/// </summary>
public struct Vector2 {
	public float x_;

	public float y_;
}

public struct Vector3 {
	public float x_;

	public float y_;

	public float z_;
}

public enum WhiteBalanceMode {
	WHITE_BALANCE_MODE_CONTINUOUS_AUTO = 0,

	WHITE_BALANCE_MODE_CLOUDY_DAYLIGHT = 1,

	WHITE_BALANCE_MODE_DAYLIGHT = 2,

	WHITE_BALANCE_MODE_FLUORESCENT = 3,

	WHITE_BALANCE_MODE_INCANDESCENT = 4,

	WHITE_BALANCE_MODE_SHADE = 5,

	WHITE_BALANCE_MODE_TWILIGHT = 6,

	WHITE_BALANCE_MODE_WARM_FLUORESCENT = 7,

	WHITE_BALANCE_MODE_MANUAL = 8
}

/// <summary>
/// Declares a callback with no arguments that the engine side invokes after work has been
/// dispatched.
/// </summary>
public interface WorkDispatchedListener {
	void OnWorkDispatched();
}

}
