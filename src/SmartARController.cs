/*
 * Connects a Unity camera to the native smartar library. It builds the native objects once, starts
 * and stops the camera and sensors as the component is enabled or paused, and draws and reports
 * recognition results each frame. DoCreate builds the shared Smart context, the drawers, the
 * recognizer, the sensor and screen devices, and an opaque native handle that every extern call
 * takes. DoEnable opens the camera and starts the devices, DoDisable stops them, and DoDestroy
 * joins the worker threads and frees everything. Update re-enables on demand, and OnPreRender and
 * OnPostRender bracket each native frame. The settings properties hand out copies and push changes
 * through the Config methods, which apply only what differs.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using UnityEngine;
using smartar;

public class SmartARController: MonoBehaviour {

    /// <summary>
    /// Pairs an asset file name with the id that GetResult callers use. Entry i is loaded into
    /// targets_ [i], so the two arrays line up by index.
    /// </summary>
    [Serializable]
    public class TargetEntry {
        public string fileName;
        public string id;
    }

    [Serializable]
    public class RecognizerSettings {
        public RecognitionMode recognitionMode;
        public int maxTargetsPerFrame = 1;
        public SearchPolicy searchPolicy = SearchPolicy.SEARCH_POLICY_PRECISIVE;
        public SceneMappingInitMode sceneMappingInitMode;
        public TargetEntry[] targets;
        public int maxTriangulateMasks;
        public DenseMapMode denseMapMode;

        /// <summary>
        /// Makes a shallow copy plus a fresh targets array, so replacing array slots in a copy
        /// leaves the live settings alone. The TargetEntry objects are still shared. Throws if
        /// targets is null.
        /// </summary>
        public RecognizerSettings Clone () {
            RecognizerSettings settings = (RecognizerSettings)MemberwiseClone ();
            settings.targets = (TargetEntry[])targets.Clone ();
            return settings;
        }
    }

    [Serializable]
    public class CameraDeviceSettings {
        public int cameraId;
        public UnityEngine.Vector2 videoImageSize = new UnityEngine.Vector2(0, 0);
        public FocusMode focusMode = FocusMode.FOCUS_MODE_CONTINUOUS_AUTO_VIDEO;

        /// <summary>
        /// Every field is a value type, so a memberwise copy is a full copy.
        /// </summary>
        public CameraDeviceSettings Clone () {
            return (CameraDeviceSettings)MemberwiseClone ();
        }
    }

    [Serializable]
    public class MiscSettings {
        public bool showLandmarks;

    }

    /// <summary>
    /// Opaque native controller handle from SmartARController_doCreate. It is the first argument to
    /// every extern below and is zeroed by DoDestroy.
    /// </summary>
    IntPtr self_;

    [HideInInspector]
    public Smart smart_;

    [HideInInspector]
    public CameraDevice cameraDevice_;

    [HideInInspector]
    public SensorDevice sensorDevice_;

    [HideInInspector]
    public ScreenDevice screenDevice_;

    [HideInInspector]
    public CameraImageDrawer cameraImageDrawer_;

    [HideInInspector]
    public LandmarkDrawer landmarkDrawer_;

    [HideInInspector]
    public Recognizer recognizer_;

    /// <summary>
    /// Native targets built from recognizerSettings.targets in the same order. GetResult relies on
    /// matching indices.
    /// </summary>
    [HideInInspector]
    public Target[] targets_;

    /// <summary>
    /// Set in DoEnable for a front camera. adjustPose uses these flags to mirror poses.
    /// </summary>
    [HideInInspector]
    public bool isFlipX_;

    [HideInInspector]
    public bool isFlipY_;

    /// <summary>
    /// Read from the camera in DoEnable. adjustPose subtracts the screen rotation from it.
    /// </summary>
    [HideInInspector]
    public Rotation cameraRotation_;

    [SerializeField]
    RecognizerSettings recognizerSettings = new RecognizerSettings();

    [SerializeField]
    CameraDeviceSettings cameraDeviceSettings = new CameraDeviceSettings();

    [SerializeField]
    MiscSettings miscSettings = new MiscSettings();

    /// <summary>
    /// Unmanaged buffers that OnPreRender hands to the native result call. They are sized for the
    /// recognizer's maximum counts and freed in DoDestroy.
    /// </summary>
    IntPtr landmarkBuffer_ = IntPtr.Zero;
    /// <summary>
    /// Also sets the length of recogCountBuf_ and recogTimeBuf_, so both are empty when no workers
    /// run.
    /// </summary>
    int numWorkerThreads_ = 0;
    Thread[] workerThreads_ = null;
    bool isRecognized_ = false;
    bool isFront_ = false;
    /// <summary>
    /// Makes DoCreate and DoDestroy each run once per create and destroy pair.
    /// </summary>
    bool started_ = false;

    /// <summary>
    /// True between DoEnable and DoDisable. SmartAREffector reads it to skip updates while the
    /// camera is stopped.
    /// </summary>
    [HideInInspector]
    public bool enabled_ = false;

    // for benchmark
    float drawTimeSec_ = 0f;
    /// <summary>
    /// Stamped in OnPreRender. OnPostRender adds the elapsed time to drawTimeSec_.
    /// </summary>
    float drawStartTimeSec_ = 0f;
    IntPtr initPointBuffer_ = IntPtr.Zero;

    /// <summary>
    /// The getter returns a copy, so edits to it have no effect until the copy is assigned back.
    /// The setter stores the assigned object itself as the live settings.
    /// </summary>
    public RecognizerSettings recognizerSettings_ {
        get {
            return recognizerSettings.Clone ();
        }
        set {
            ConfigRecognizer(value, false);
        }
    }

    public CameraDeviceSettings cameraDeviceSettings_ {
        get {
            return cameraDeviceSettings.Clone ();
        }
        set {
            ConfigCameraDevice(value, false);
        }
    }

    /// <summary>
    /// Unlike the other two properties, the getter returns the live object, so edits take effect on
    /// the next frame without assignment.
    /// </summary>
    public MiscSettings miscSettings_ {
        get {
            return miscSettings;
        }
        set {
            ConfigMisc(value, false);
        }
    }
    
    /// <summary>
    /// Write-only. Sends the array and its length to the native side, and throws on a null value.
    /// </summary>
    public Triangle2[] triangulateMasks_ {
        set {
            SmartARController_setTriangulateMasks (self_, value, value.Length);
        }
    }

    public bool isLastRecognized () {
        return isRecognized_;
    }

    public ulong cameraFrameCount_ {
        get {
            return SmartARController_getCameraFrameCount (self_);
        }
    }

    ulong[] recogCountBuf_ = null;

    /// <summary>
    /// Refreshes the per-worker native counters into one reused array and returns that same array
    /// each time. Its length is numWorkerThreads_, and it is null before DoCreate.
    /// </summary>
    public ulong[] recogCount_ {
        get {
            for (int i = 0; i < recogCountBuf_.Length; i++) {
                recogCountBuf_ [i] = SmartARController_getRecogCount (self_, i);
            }

            return recogCountBuf_;
        }
    }

    ulong[] recogTimeBuf_ = null;

    public ulong[] recogTime_ {
        get {
            for (int i = 0; i < recogTimeBuf_.Length; i++) {
                recogTimeBuf_ [i] = SmartARController_getRecogTime (self_, i);
            }

            return recogTimeBuf_;
        }
    }

    public ulong drawCount_ {
        get {
            return (ulong)Time.renderedFrameCount;
        }
    }

    /// <summary>
    /// Accumulated draw time in whole milliseconds, truncated. For example, 1.2345 s gives 1234.
    /// </summary>
    public ulong drawTime_ {
        get {
            return (ulong)(drawTimeSec_ * 1000);
        }
    }

    /// <summary>
    /// With creating true, every setting is pushed to the recognizer; otherwise only settings that
    /// differ from the stored ones are pushed. recognitionMode and sceneMappingInitMode are not
    /// applied here; they only reach the Recognizer constructor. The method ends by storing
    /// newSettings as current.
    /// </summary>
    void ConfigRecognizer (RecognizerSettings newSettings, Boolean creating) {
        if (creating
            || newSettings.maxTargetsPerFrame != recognizerSettings.maxTargetsPerFrame) {
            recognizer_.SetMaxTargetsPerFrame (newSettings.maxTargetsPerFrame);
        }

        if (creating
            || newSettings.searchPolicy != recognizerSettings.searchPolicy) {
            recognizer_.SetSearchPolicy (newSettings.searchPolicy);
        }

        if (creating
            || newSettings.maxTriangulateMasks != recognizerSettings.maxTriangulateMasks) {
            recognizer_.SetMaxTriangulateMasks (newSettings.maxTriangulateMasks);
        }

        if (creating
            || newSettings.denseMapMode != recognizerSettings.denseMapMode) {
            recognizer_.SetDenseMapMode (newSettings.denseMapMode);
        }

        // TargetEntry defines no equality, so entries compare by reference. A reload happens only
        // when an entry object is replaced, not when a shared entry is edited in place.
        if (creating
            || !newSettings.targets.SequenceEqual (recognizerSettings.targets)) {
            // The old targets are disposed only after SetTargets hands the recognizer the new set.
            Target[] oldTargets = targets_;

            targets_ = new Target[newSettings.targets.Length];
            for (int i=0,iEnd=newSettings.targets.Length; i<iEnd; ++i){
                string fileName = newSettings.targets [i].fileName;
                // A ".v9" name loads its ".dic" file, so "a.v9" becomes "a.v9.dic". A name ending
                // in ".map" (any case) becomes a scene map target; any other name becomes a
                // learned image target.
                if(fileName.EndsWith(".v9")){
                    fileName +=".dic";
                }
                AssetStreamIn stream = new AssetStreamIn(smart_, fileName);
                if (fileName.EndsWith(".map", StringComparison.OrdinalIgnoreCase))
                {
                    targets_[i] = new SceneMapTarget(smart_, stream);
                }
                else
                {
                    targets_[i] = new LearnedImageTarget(smart_, stream,null,null);
                    Debug.Log("devtrace "+i+": "+ targets_[i]+" : "+fileName);
                }
                stream.Close ();
            }

            recognizer_.SetTargets (targets_);

            if(oldTargets != null){
                for (int i=0,iEnd=oldTargets.Length; i<iEnd; ++i){
                    oldTargets [i].Dispose ();
                }
            }
        }

        recognizerSettings = newSettings;
    }

    /// <summary>
    /// A new camera id or image size is stored, and if the camera is running it is reopened. That
    /// reopening goes through DoDisable, then DoEnable, which calls back here with creating true
    /// and so reapplies the focus mode. Both paths return early. While the camera is disabled,
    /// changes are only stored and take effect at the next DoEnable.
    /// </summary>
    void ConfigCameraDevice (CameraDeviceSettings newSettings, Boolean creating) {
        if (!creating) {
            if (newSettings.cameraId != cameraDeviceSettings.cameraId) {
                cameraDeviceSettings = newSettings;
                if (enabled_) {
                    DoDisable ();
                    DoEnable ();
                }
                return;
            }

            if (newSettings.videoImageSize != cameraDeviceSettings.videoImageSize) {
                cameraDeviceSettings = newSettings;
                if (enabled_) {
                    DoDisable ();
                    DoEnable ();
                }
                return;
            }
        }

        // Focus mode is applied at creation, or when it changes while the camera is enabled;
        // otherwise it is only stored.
        if (creating
            || (enabled_ && newSettings.focusMode != cameraDeviceSettings.focusMode)) {
            // Asks for up to 32 supported modes and trims the list to the count returned. An
            // unsupported mode is skipped but still stored.
            FocusMode[] supportedModes = new FocusMode[32];
            int numSupportedModes = cameraDevice_.GetSupportedFocusMode (supportedModes);
            supportedModes = new ArraySegment<FocusMode> (supportedModes, 0, numSupportedModes).ToArray ();
            if (supportedModes.Contains (newSettings.focusMode)) {
                cameraDevice_.SetFocusMode (newSettings.focusMode);
            }
        }

        cameraDeviceSettings = newSettings;
    }

    void ConfigMisc (MiscSettings newSettings, Boolean creating) {
        miscSettings = newSettings;
    }

    /// <summary>
    /// Smart must come first because every other object takes it. The native create call takes the
    /// handles of all the objects built above, so it must follow them.
    /// </summary>
    void DoCreate () {
        if (started_) {
            return;
        }

        smart_ = new Smart();
        cameraImageDrawer_ = new CameraImageDrawer (smart_);
        landmarkDrawer_ = new LandmarkDrawer (smart_);
		recognizer_ = new Recognizer (smart_, recognizerSettings.recognitionMode, recognizerSettings.sceneMappingInitMode);

        ConfigRecognizer (recognizerSettings, true);

        sensorDevice_ = new SensorDevice (smart_);
        SensorDeviceInfo sensorDeviceInfo = new SensorDeviceInfo();
        sensorDevice_.GetDeviceInfo (sensorDeviceInfo);
        recognizer_.SetSensorDeviceInfo (sensorDeviceInfo);

        screenDevice_ = new ScreenDevice (smart_);

        // On a multicore device, two workers run when recognitionMode is the enum's default value
        // and one otherwise. With zero workers, doCreate is told that worker threads are disabled.
        if (Utility.isMultiCore()) {
            numWorkerThreads_ = (recognizerSettings.recognitionMode == default(RecognitionMode)) ? 2 : 1;
        } else {
            numWorkerThreads_ = 0;
        }

        CreateParam param = new CreateParam();
        param.smart_ = smart_.self_;
        param.sensorDevice_ = sensorDevice_.self_;
        param.screenDevice_ = screenDevice_.self_;
        param.recognizer_ = recognizer_.self_;
        param.cameraImageDrawer_ = cameraImageDrawer_.self_;

        self_ = SmartARController_doCreate (ref param, numWorkerThreads_ > 0);

        // Each buffer is sized as the struct size times the recognizer's maximum count.
        landmarkBuffer_ = 
            Marshal.AllocCoTaskMem (Marshal.SizeOf (typeof(Landmark)) * Recognizer.MAX_NUM_LANDMARKS);
        initPointBuffer_ = 
            Marshal.AllocCoTaskMem (Marshal.SizeOf (typeof(InitPoint)) * Recognizer.MAX_NUM_INITIALIZATION_POINTS);
        recogCountBuf_ = 
            new ulong[numWorkerThreads_];
        recogTimeBuf_ = 
            new ulong[numWorkerThreads_];

        if (numWorkerThreads_ > 0) {
            workerThreads_ = 
                new Thread[numWorkerThreads_];

            // Each thread runs the native worker loop on self_ until DoDestroy calls
            // finishWorkerThread.
            for (int i = 0; i < numWorkerThreads_; ++i) {
                Thread workerThread = 
                    new Thread(delegate () {
                        SmartARController_runWorkerThread (self_);
                    });
                workerThread.Start();
                workerThreads_ [i] = workerThread;
            }
        } else {
            workerThreads_ = null;
        }    

        started_ = true;
    }

    /// <summary>
    /// Update calls this every frame, and the guard makes it a no-op while running. That is how the
    /// camera restarts after OnDisable or a pause.
    /// </summary>
    void DoEnable () {
        if (enabled_) {
            return;
        }

        cameraDevice_ = new CameraDevice (smart_, cameraDeviceSettings.cameraId);
        cameraDevice_.GetRotation (out cameraRotation_);

        int defaultCameraId;
        CameraDevice.GetDefaultCameraId (smart_, Facing.FACING_FRONT, out defaultCameraId);
        // The camera counts as front only if a front camera exists (id not -1) and the configured
        // id matches it.
        isFront_ = (defaultCameraId != -1) && (cameraDeviceSettings.cameraId == defaultCameraId);

        // The size is applied only when both components are nonzero. The default (0,0) leaves the
        // device's own size.
        if (cameraDeviceSettings.videoImageSize.x != 0f
            && cameraDeviceSettings.videoImageSize.y != 0f) {
            cameraDevice_.SetVideoImageSize ((int)cameraDeviceSettings.videoImageSize.x, 
                                             (int)cameraDeviceSettings.videoImageSize.y);
        }

        ConfigCameraDevice (cameraDeviceSettings, true);

        isFlipX_ = false;
        isFlipY_ = false;

        // Front images are mirrored: in X for camera rotation 0 or 90, and in Y otherwise.
        if (isFront_) {
            if (cameraRotation_ == Rotation.ROTATION_0 || cameraRotation_ == Rotation.ROTATION_90)            
                isFlipX_ = true;
            else
                isFlipY_ = true;
        }

        cameraImageDrawer_.SetFlipX (isFlipX_);
        cameraImageDrawer_.SetFlipY (isFlipY_);

        CameraDeviceInfo cameraDeviceInfo = new CameraDeviceInfo();
        cameraDevice_.GetDeviceInfo (cameraDeviceInfo);
        recognizer_.SetCameraDeviceInfo (cameraDeviceInfo);

        // The native side receives the camera handle before the drawers and devices start.
        SmartARController_doEnable (self_, cameraDevice_.self_);
        cameraImageDrawer_.Start ();
        landmarkDrawer_.Start ();
        cameraDevice_.Start ();
        sensorDevice_.Start ();

        // Unless the camera already clears Depth or Nothing, it is switched to clear depth only,
        // so color drawn in OnPreRender is kept.
        if (camera.clearFlags != UnityEngine.CameraClearFlags.Depth && camera.clearFlags != UnityEngine.CameraClearFlags.Nothing)
        {
            camera.clearFlags = UnityEngine.CameraClearFlags.Depth;
        }

        enabled_ = true;
    }

    /// <summary>
    /// enabled_ is cleared first, and the devices stop in reverse start order. The camera is
    /// disposed here, and DoEnable creates a new one.
    /// </summary>
    void DoDisable () {
        if (!enabled_) {
            return;
        }

        enabled_ = false;
        sensorDevice_.Stop ();
        cameraDevice_.Stop ();
        landmarkDrawer_.Stop ();
        cameraImageDrawer_.Stop ();
        recognizer_.Reset ();
        SmartARController_doDisable (self_);

        cameraDevice_.Dispose ();
    }

    /// <summary>
    /// Workers are told to finish and are joined before the native handle they run on is destroyed.
    /// Smart is disposed last because every other object was made from it. The camera is not
    /// disposed here; the callers run DoDisable first, and DoDisable disposes it.
    /// </summary>
    void DoDestroy () {
        if (!started_) {
            return;
        }

        started_ = false;
        if (numWorkerThreads_ > 0) {
            SmartARController_finishWorkerThread (self_);

            for (int i = 0; i < numWorkerThreads_; ++i) {
                workerThreads_ [i].Join ();
            }
        }
        
        Marshal.FreeCoTaskMem (landmarkBuffer_);
        landmarkBuffer_ = IntPtr.Zero;

        Marshal.FreeCoTaskMem (initPointBuffer_);
        initPointBuffer_ = IntPtr.Zero;

        SmartARController_doDestroy (self_);
        self_ = IntPtr.Zero;

        screenDevice_.Dispose ();
        sensorDevice_.Dispose ();
        recognizer_.Dispose ();
        for (int i=0,iEnd=targets_.Length; i<iEnd; ++i){
            targets_ [i].Dispose ();
        }

        cameraImageDrawer_.Dispose ();
        landmarkDrawer_.Dispose ();
        smart_.Dispose ();
    }

    /// <summary>
    /// Native objects are built at Awake. The camera starts at the first Update.
    /// </summary>
    void Awake () {
        DoCreate ();
    }

    void Start () {
    }

    void OnEnable () {
    }

    void OnDisable () {
        DoDisable ();
    }

    /// <summary>
    /// The started_ and enabled_ guards make a second disable and destroy pass, such as after
    /// OnApplicationQuit, a no-op.
    /// </summary>
    void OnDestroy () {
        DoDisable ();
        DoDestroy ();
    }

    void OnApplicationFocus(bool focus)
    {
    }

    /// <summary>
    /// Runs for both pause and resume. After either, the next Update re-enables.
    /// </summary>
    void OnApplicationPause(bool pause){
        DoDisable ();
    }

    void OnApplicationQuit () {
        DoDisable ();
        DoDestroy ();
    }

    void Update () {
        DoEnable ();
        // The field of view comes from the native side each frame.
        camera.fieldOfView = SmartARController_getFovy (self_);
    }
    /// <summary>
    /// The native call draws the camera image. With showLandmarks set, this fetches the overall
    /// result into this controller's buffers, clears depth only, and adjusts the pose natively. It
    /// then builds a projection from the camera's field of view and the screen aspect with clip
    /// planes 0.01 and 100, and draws the landmarks and initialization points.
    /// </summary>
    void OnPreRender () {
        drawStartTimeSec_ = Time.realtimeSinceStartup;
        SmartARController_doDraw (self_, Screen.width, Screen.height);
        if (miscSettings.showLandmarks) {
            RecognitionResult result = default(RecognitionResult);
            result.maxLandmarks_ = Recognizer.MAX_NUM_LANDMARKS;
            result.landmarks_ = landmarkBuffer_;
            result.maxInitPoints_ = Recognizer.MAX_NUM_INITIALIZATION_POINTS;
            result.initPoints_ = initPointBuffer_;
            // A null id also refreshes isRecognized_.
            GetResult (null, ref result);
            GL.Clear (true, false, Color.green);
            smartar.Vector3 rotPosition = default(smartar.Vector3);
            smartar.Quaternion rotRotation = default(smartar.Quaternion);
            SmartARController_adjustPose (self_, ref result.position_, ref result.rotation_, out rotPosition, out rotRotation);
            Matrix44 matrix = default(Matrix44);
            Utility.convertPose2Matrix (rotPosition, rotRotation, out matrix);
            Matrix44 proj = Utility.setPerspectiveM (camera.fieldOfView, 
                (float)Screen.width / (float)Screen.height, 0.01f, 100f);
            landmarkDrawer_.Draw (proj * matrix, 
                result.landmarks_, result.numLandmarks_);
            Matrix44 matrixInitPoint = SmartARController_getInitPointMatrix(self_);
            landmarkDrawer_.DrawInitPoints(matrixInitPoint, result.initPoints_, result.numInitPoints_);
        }
        // Makes Unity drop its cached graphics state after the native drawing.
        GL.InvalidateState ();
    }
    /// <summary>
    /// Closes the native frame and adds this frame's elapsed real time to drawTimeSec_.
    /// </summary>
    void OnPostRender () {
        SmartARController_doEndFrame (self_);
        drawTimeSec_ += Time.realtimeSinceStartup - drawStartTimeSec_;
    }

    /// <summary>
    /// A null or empty id asks for the result with no specific target. Otherwise the first settings
    /// entry whose id compares equal selects targets_ at the same index. An unknown id overwrites
    /// result with a default value, which also zeroes the caller's buffer pointers and capacities,
    /// clears isRecognized_, and returns a fixed error code.
    /// </summary>
    public int GetResult (String id, ref RecognitionResult result) {
        int ret = -1;
        if (id == null || String.Equals (id, String.Empty)) {
            ret = SmartARController_getResult (self_, IntPtr.Zero, ref result);
            isRecognized_ = result.isRecognized_;
            return ret;
        }

        for (int i=0,iEnd=recognizerSettings.targets.Length; i<iEnd; ++i){
            if (String.Compare (recognizerSettings.targets [i].id, id) == 0) {
                ret = SmartARController_getResult (self_, targets_ [i].self_, ref result);
                isRecognized_ = result.isRecognized_;
                return ret;
            }
        }

        result = new RecognitionResult();
        isRecognized_ = result.isRecognized_;

        return -2138308603;
    }

    public void adjustPose (smartar.Vector3 srcPosition, smartar.Quaternion srcRotation, 
                            out smartar.Vector3 rotPosition, out smartar.Quaternion rotRotation) {
        Rotation screenRotation;
        screenDevice_.GetRotation (out screenRotation);

        // The arithmetic treats Rotation values as degree counts. For example, camera 90 and
        // screen 270 give (90 - 270 + 360) % 360 = 180.
        Rotation rotation = 
            (Rotation)(((int)cameraRotation_ - (int)screenRotation + 360) % 360);

        rotPosition = srcPosition;
        rotRotation = srcRotation;

        // Mirroring across a plane negates one position axis and the other two quaternion axes.
        if (isFlipX_) {
            rotPosition.x_ = -rotPosition.x_;
            rotRotation.y_ = -rotRotation.y_;
            rotRotation.z_ = -rotRotation.z_;
        } 

        if (isFlipY_) {
            rotPosition.y_ = -rotPosition.y_;
            rotRotation.x_ = -rotRotation.x_;
            rotRotation.z_ = -rotRotation.z_;
        }

        // Only the rotation is turned; the position stays mirrored but unrotated. Any other
        // nonzero value throws.
        if (rotation != Rotation.ROTATION_0) {
            float angle;
            switch (rotation) {
                case Rotation.ROTATION_90:
                    // Quaternions use half the turn angle, so 90 degrees gives pi/4 and a delta of
                    // about (0, 0.707, 0, 0.707).
                    angle = 0.5f * Mathf.Deg2Rad * 90f;
                    break;
                case Rotation.ROTATION_180:
                    angle = 0.5f * Mathf.Deg2Rad * 180f;
                    break;
                case Rotation.ROTATION_270:
                    angle = 0.5f * Mathf.Deg2Rad * 270f;
                    break;
                default:
                    throw new InvalidOperationException ("unexpected value: " + rotation);
            }

            // Swaps y and z into Unity order, then applies the turn about Unity's y axis on the
            // right, that is, in the pose's local frame.
            UnityEngine.Quaternion unityRotation = new UnityEngine.Quaternion (rotRotation.x_, rotRotation.z_, 
                                                        rotRotation.y_, rotRotation.w_);
            UnityEngine.Quaternion deltaRotation = new UnityEngine.Quaternion (0, Mathf.Sin (angle), 0, Mathf.Cos (angle));
            
            unityRotation *= deltaRotation;

            rotRotation.x_ = unityRotation.x;
            rotRotation.y_ = unityRotation.z; // y and z are swapped
            rotRotation.z_ = unityRotation.y;
            rotRotation.w_ = unityRotation.w;
        }
    }

    /// <summary>
    /// Asks the native side to fill the caller's image buffer and report its timestamp.
    /// </summary>
    public void getImage (IntPtr image, out ulong timestamp) {
        SmartARController_getImage (self_, image, out timestamp);
    }

    #region libsmartar

    /// <summary>
    /// Sequential layout keeps the declared field order when marshaled, so reordering the fields
    /// changes what the native side reads.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]    
    struct CreateParam {
        public IntPtr smart_;
        public IntPtr sensorDevice_;
        public IntPtr screenDevice_;
        public IntPtr recognizer_;
        public IntPtr cameraImageDrawer_;
    }

    /// <summary>
    /// Every entry point here comes from the native smartar library and takes self_ as its handle.
    /// </summary>
    [DllImport ("smartar", EntryPoint = "smartar_SmartARController_doCreate")]
    static extern IntPtr SmartARController_doCreate(ref CreateParam param, bool workerThreadEnabled);

    [DllImport ("smartar", EntryPoint = "smartar_SmartARController_doDestroy")]
    static extern void SmartARController_doDestroy(IntPtr self);

    [DllImport ("smartar", EntryPoint = "smartar_SmartARController_doEnable")]
    static extern int SmartARController_doEnable(IntPtr self, IntPtr cameraDevice);

    [DllImport ("smartar", EntryPoint = "smartar_SmartARController_doDisable")]
    static extern int SmartARController_doDisable(IntPtr self);

    [DllImport ("smartar", EntryPoint = "smartar_SmartARController_doDraw")]
    static extern int SmartARController_doDraw(IntPtr self, int width, int height);

    [DllImport ("smartar", EntryPoint = "smartar_SmartARController_doEndFrame")]
    static extern int SmartARController_doEndFrame(IntPtr self);

    [DllImport ("smartar", EntryPoint = "smartar_SmartARController_getResult")]
    static extern int SmartARController_getResult(IntPtr self, IntPtr target, 
                                                  ref RecognitionResult result);

    [DllImport ("smartar", EntryPoint = "smartar_SmartARController_getFovy")]
    static extern float SmartARController_getFovy(IntPtr self);

    [DllImport ("smartar", EntryPoint = "smartar_SmartARController_getInitPointMatrix")]
    static extern Matrix44 SmartARController_getInitPointMatrix(IntPtr self);

    [DllImport ("smartar", EntryPoint = "smartar_SmartARController_adjustPose")]
    static extern void SmartARController_adjustPose(IntPtr self, 
                                                    ref smartar.Vector3 fromPosition, ref smartar.Quaternion fromRotation, 
                                                    out smartar.Vector3 toPosition, out smartar.Quaternion toRotation);

    [DllImport ("smartar", EntryPoint = "smartar_SmartARController_runWorkerThread")]
    static extern void SmartARController_runWorkerThread(IntPtr self);

    [DllImport ("smartar", EntryPoint = "smartar_SmartARController_finishWorkerThread")]
    static extern void SmartARController_finishWorkerThread(IntPtr self);

    [DllImport ("smartar", EntryPoint = "smartar_SmartARController_getCameraFrameCount")]
    static extern ulong SmartARController_getCameraFrameCount(IntPtr self);

    [DllImport ("smartar", EntryPoint = "smartar_SmartARController_getRecogCount")]
    static extern ulong SmartARController_getRecogCount(IntPtr self, int index);

    [DllImport ("smartar", EntryPoint = "smartar_SmartARController_getRecogTime")]
    static extern ulong SmartARController_getRecogTime(IntPtr self, int index);

    /// <summary>
    /// The array is marshaled together with its element count.
    /// </summary>
    [DllImport ("smartar", EntryPoint = "smartar_SmartARController_setTriangulateMasks")]
    static extern void SmartARController_setTriangulateMasks(IntPtr self, 
                                                             Triangle2[] masks, int numMasks);

    [DllImport ("smartar", EntryPoint = "smartar_SmartARController_getImage")]
    static extern void SmartARController_getImage (IntPtr self, IntPtr image, out ulong timestamp);

    #endregion
}
