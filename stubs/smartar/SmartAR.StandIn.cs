/*
 * Stand-in for the SmartAR SDK's managed classes (not the SDK): the members that
 * SmartARController and SmartAREffector call. There is no camera or recogniser here; each object
 * owns a small native block as its handle, the recognizer's block lists its targets for the
 * native stand-in (smartar.c), and the host says when the stand-in camera sees the marker.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace smartar
{
    public class NativeObject : IDisposable
    {
        public IntPtr self_;
        protected NativeObject(int size) { self_ = Marshal.AllocHGlobal(size); Marshal.Copy(new byte[size], 0, self_, size); }
        public void Dispose() { if (self_ != IntPtr.Zero) Marshal.FreeHGlobal(self_); self_ = IntPtr.Zero; }
    }

    // Named by the listener interfaces in SmartAR.cs; nothing calls them.
    public class ImageHolder { }
    public class RecognitionResultHolder { }
    public struct SensorState { }

    public class Smart : NativeObject
    {
        public Smart() : base(8) { }
    }

    public class CameraImageDrawer : NativeObject
    {
        public bool flipX_, flipY_, started_;
        public CameraImageDrawer(Smart smart) : base(8) { }
        public void SetFlipX(bool flip) { flipX_ = flip; }
        public void SetFlipY(bool flip) { flipY_ = flip; }
        public void Start() { started_ = true; }
        public void Stop() { started_ = false; }
    }

    public class LandmarkDrawer : NativeObject
    {
        public bool started_;
        public int drawnLandmarks_, drawnInitPoints_;
        public LandmarkDrawer(Smart smart) : base(8) { }
        public void Start() { started_ = true; }
        public void Stop() { started_ = false; }
        /// <summary>
        /// Here only the count is kept and nothing is drawn, whereas the SDK's drawer renders the
        /// landmarks.
        /// </summary>
        public void Draw(Matrix44 pmvMatrix, IntPtr landmarks, int numLandmarks) { drawnLandmarks_ = numLandmarks; }
        public void DrawInitPoints(Matrix44 pmvMatrix, IntPtr initPoints, int numInitPoints) { drawnInitPoints_ = numInitPoints; }
    }

    public class SensorDeviceInfo { }

    public class CameraDeviceInfo
    {
        public int cameraId_;
    }

    public class SensorDevice : NativeObject
    {
        public bool started_;
        public SensorDevice(Smart smart) : base(8) { }
        public void GetDeviceInfo(SensorDeviceInfo info) { }
        public void Start() { started_ = true; }
        public void Stop() { started_ = false; }
    }

    public class ScreenDevice : NativeObject
    {
        public ScreenDevice(Smart smart) : base(8) { }
        /// <summary>
        /// Always ROTATION_0 here, whereas a real device reports its current rotation;
        /// CameraDevice.GetRotation below does the same.
        /// </summary>
        public void GetRotation(out Rotation rotation) { rotation = Rotation.ROTATION_0; }
    }

    public class CameraDevice : NativeObject
    {
        // The stand-in phone has a back camera (id 0) and a front camera (id 1).
        public readonly int cameraId_;
        public bool started_;
        public Size videoImageSize_ = new Size { width_ = 640, height_ = 480 };
        public FocusMode focusMode_ = FocusMode.FOCUS_MODE_FIXED;

        public CameraDevice(Smart smart, int cameraId) : base(8) { cameraId_ = cameraId; }

        public void GetRotation(out Rotation rotation) { rotation = Rotation.ROTATION_0; }

        public static void GetDefaultCameraId(Smart smart, Facing facing, out int cameraId)
        {
            cameraId = facing == Facing.FACING_BACK ? 0 : 1;
        }

        public void SetVideoImageSize(int width, int height) { videoImageSize_ = new Size { width_ = width, height_ = height }; }

        public int GetSupportedFocusMode(FocusMode[] modes)
        {
            // A fixed list of two modes here, not what a real camera supports; a modes array
            // shorter than two gets only the first.
            FocusMode[] supported = { FocusMode.FOCUS_MODE_CONTINUOUS_AUTO_VIDEO, FocusMode.FOCUS_MODE_FIXED };
            int n = Math.Min(modes.Length, supported.Length);
            Array.Copy(supported, modes, n);
            return n;
        }

        public void SetFocusMode(FocusMode mode) { focusMode_ = mode; }
        public void GetDeviceInfo(CameraDeviceInfo info) { info.cameraId_ = cameraId_; }
        public void Start() { started_ = true; }
        public void Stop() { started_ = false; }

        /// <summary>The host's part: whether the camera sees the marker now, and at which pose.</summary>
        public static void SeeMarker(bool inView, Vector3 position, Quaternion rotation)
        {
            smartar_standin_seeMarker(inView, ref position, ref rotation);
        }

        [DllImport("smartar")]
        static extern void smartar_standin_seeMarker(bool inView, ref Vector3 position, ref Quaternion rotation);
    }

    public class Recognizer : NativeObject
    {
        public const int MAX_NUM_LANDMARKS = 800;
        public const int MAX_NUM_INITIALIZATION_POINTS = 100;
        const int MAX_TARGETS = 64;

        public readonly RecognitionMode mode_;
        public int maxTargetsPerFrame_, maxTriangulateMasks_;
        public SearchPolicy searchPolicy_;
        public DenseMapMode denseMapMode_;
        public SensorDeviceInfo sensorDeviceInfo_;
        public CameraDeviceInfo cameraDeviceInfo_;

        // Native block: the number of targets, then their handles.
        public Recognizer(Smart smart, RecognitionMode mode, SceneMappingInitMode initMode) : base(8 + 8 * MAX_TARGETS) { mode_ = mode; }

        public void SetMaxTargetsPerFrame(int n) { maxTargetsPerFrame_ = n; }
        public void SetSearchPolicy(SearchPolicy policy) { searchPolicy_ = policy; }
        public void SetMaxTriangulateMasks(int n) { maxTriangulateMasks_ = n; }
        public void SetDenseMapMode(DenseMapMode mode) { denseMapMode_ = mode; }
        public void SetSensorDeviceInfo(SensorDeviceInfo info) { sensorDeviceInfo_ = info; }
        public void SetCameraDeviceInfo(CameraDeviceInfo info) { cameraDeviceInfo_ = info; }
        public void Reset() { }

        public void SetTargets(Target[] targets)
        {
            int n = Math.Min(targets.Length, MAX_TARGETS);
            Marshal.WriteInt32(self_, n);
            for (int i = 0; i < n; i++) Marshal.WriteIntPtr(self_, 8 + 8 * i, targets[i].self_);
        }
    }

    public class AssetStreamIn
    {
        public byte[] data_;
        public AssetStreamIn(Smart smart, string fileName) { data_ = File.ReadAllBytes(fileName); }
        public void Close() { }
    }

    // A target's handle holds its dictionary's bytes.
    public class Target : NativeObject
    {
        protected Target(AssetStreamIn stream) : base(Math.Max(stream.data_.Length, 8)) { Marshal.Copy(stream.data_, 0, self_, stream.data_.Length); }
    }

    public class LearnedImageTarget : Target
    {
        public LearnedImageTarget(Smart smart, AssetStreamIn stream, string customerId, string customerKey) : base(stream) { }
    }

    public class SceneMapTarget : Target
    {
        public SceneMapTarget(Smart smart, AssetStreamIn stream) : base(stream) { }
    }

    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct Matrix44
    {
        // Column-major, as OpenGL takes it.
        public fixed float m_[16];

        public static Matrix44 operator *(Matrix44 a, Matrix44 b)
        {
            Matrix44 r = default(Matrix44);
            for (int c = 0; c < 4; c++)
                for (int row = 0; row < 4; row++)
                {
                    float s = 0;
                    for (int k = 0; k < 4; k++) s += a.m_[k * 4 + row] * b.m_[c * 4 + k];
                    r.m_[c * 4 + row] = s;
                }
            return r;
        }
    }

    public static class Utility
    {
        public static bool isMultiCore() { return Environment.ProcessorCount > 1; }

        public static unsafe void convertPose2Matrix(Vector3 position, Quaternion rotation, out Matrix44 matrix)
        {
            float x = rotation.x_, y = rotation.y_, z = rotation.z_, w = rotation.w_;
            float[] m = {
                1 - 2 * (y * y + z * z), 2 * (x * y + w * z), 2 * (x * z - w * y), 0,
                2 * (x * y - w * z), 1 - 2 * (x * x + z * z), 2 * (y * z + w * x), 0,
                2 * (x * z + w * y), 2 * (y * z - w * x), 1 - 2 * (x * x + y * y), 0,
                position.x_, position.y_, position.z_, 1 };
            matrix = default(Matrix44);
            for (int i = 0; i < 16; i++) matrix.m_[i] = m[i];
        }

        public static unsafe Matrix44 setPerspectiveM(float fovy, float aspect, float zNear, float zFar)
        {
            float f = 1f / (float)Math.Tan(fovy * Math.PI / 360.0);
            Matrix44 r = default(Matrix44);
            r.m_[0] = f / aspect;
            r.m_[5] = f;
            r.m_[10] = (zFar + zNear) / (zNear - zFar);
            r.m_[11] = -1;
            r.m_[14] = 2 * zFar * zNear / (zNear - zFar);
            return r;
        }
    }
}
