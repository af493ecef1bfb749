/*
 * Stand-in for Unity's engine (not Unity itself): the built-in components and assets that the
 * scripts use. Nothing is drawn; what a user would hear is logged, and sound and particle time
 * run with the player loop.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using BigGustave;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial;
        [NonSerialized] bool ownMaterial;

        // As in Unity, material gives this renderer its own copy of the shared material.
        public Material material
        {
            get
            {
                if (!ownMaterial || sharedMaterial == null) sharedMaterial = sharedMaterial == null ? new Material() : new Material(sharedMaterial);
                ownMaterial = true;
                return sharedMaterial;
            }
            set { sharedMaterial = value; ownMaterial = true; }
        }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer
    {
        float[] weights = new float[64];
        public void SetBlendShapeWeight(int index, float value) { weights[index] = value; }
        public float GetBlendShapeWeight(int index) { return weights[index]; }
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
        /// <summary>
        /// Returns the shared mesh itself; Unity's mesh getter gives the filter its own copy of a
        /// shared mesh.
        /// </summary>
        public Mesh mesh { get { return sharedMesh; } set { sharedMesh = value; } }
    }

    public sealed class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public int[] triangles = new int[0];
        public Vector2[] uv = new Vector2[0];
        /// <summary>
        /// These three do nothing here; in Unity the first two compute normals and bounds from the
        /// vertices.
        /// </summary>
        public void RecalculateNormals() { }
        public void RecalculateBounds() { }
        public void Optimize() { }

        /// <summary>
        /// Merges only vertices and triangles, leaving uv as it was; Unity also merges uv and
        /// normals.
        /// </summary>
        public void CombineMeshes(CombineInstance[] combine)
        {
            List<Vector3> v = new List<Vector3>();
            List<int> t = new List<int>();
            foreach (CombineInstance c in combine)
            {
                if (c.mesh == null) continue;
                t.AddRange(c.mesh.triangles.Select(i => i + v.Count));
                v.AddRange(c.mesh.vertices.Select(p => c.transform.MultiplyPoint3x4(p)));
            }
            vertices = v.ToArray();
            triangles = t.ToArray();
        }
    }

    public struct CombineInstance
    {
        public Mesh mesh;
        public Matrix4x4 transform;
    }

    public class Material : Object
    {
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public Texture mainTexture;

        public Material() { name = "Material"; }

        public Material(Material source)
        {
            name = source.name;
            mainTexture = source.mainTexture;
            offsets = new Dictionary<string, Vector2>(source.offsets);
            colors = new Dictionary<string, Color>(source.colors);
        }

        public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }
        public Vector2 GetTextureOffset(string propertyName) { Vector2 v; offsets.TryGetValue(propertyName, out v); return v; }
        public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }
        public Color GetColor(string propertyName) { Color c; return colors.TryGetValue(propertyName, out c) ? c : Color.white; }
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public enum TextureFormat { ARGB32 = 5, RGB24 = 3, RGBA32 = 4 }

    public sealed class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        /// <summary>
        /// format and mipmap are ignored here; Unity uses them for the pixel layout and the mip
        /// chain.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }

        // Nothing is rendered here, so the screen read back is blank (black).
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void Apply() { }

        public byte[] EncodeToPNG()
        {
            // Encodes a blank image of the texture's size with no alpha channel, not the texture's
            // pixels as Unity does.
            return PngBuilder.Create(width, height, false).Save();
        }

        internal static Texture2D DecodePNG(byte[] data)
        {
            Png png = Png.Open(data);
            return new Texture2D(png.Width, png.Height);
        }
    }

    public sealed class TextMesh : Component
    {
        public string text = "";
    }

    public sealed class AudioClip : Object
    {
        public readonly float length;
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        public float time;
        bool playing;
        public bool isPlaying { get { return playing; } }

        public void Play()
        {
            // As in Unity, Play on a playing source starts it again from the beginning.
            if (playing || (clip != null && time >= clip.length)) time = 0;
            playing = true;
            Host.Say("sound", "play " + (clip == null ? "(no clip)" : clip.name));
        }

        public void Pause()
        {
            playing = false;
            Host.Say("sound", "pause " + (clip == null ? "(no clip)" : clip.name));
        }

        internal override void EngineFrame(float dt)
        {
            if (!playing || clip == null) return;
            time += dt;
            if (time < clip.length) return;
            if (loop) time -= clip.length;
            else { time = clip.length; playing = false; }
        }
    }

    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

    public sealed class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public float nearClipPlane = 0.3f;
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;

        public static Camera main
        {
            get
            {
                GameObject go = Host.SceneObjects().FirstOrDefault(g => g.tag == "MainCamera" && g.activeInHierarchy && g.GetComponent<Camera>() != null);
                return go == null ? null : go.GetComponent<Camera>();
            }
        }
    }

    public sealed class Animator : Behaviour
    {
        public float speed = 1;
    }

    public sealed class ParticleEmitter : Component
    {
        public bool emit = true;
    }

    public sealed class ParticleSystem : Component
    {
        public struct Particle
        {
            public Color color;
            public float remainingLifetime;
        }

        public float duration = 5;
        public float startLifetime = 1;
        public float emissionRate = 10;
        public bool loop;
        public Color startColor = Color.white;
        Particle[] particles = new Particle[0];
        bool emitting = true, paused;
        float elapsed, toEmit;

        public int particleCount { get { return particles.Length; } }
        public bool isPlaying { get { return emitting && !paused; } }
        public bool isPaused { get { return paused; } }
        /// <summary>
        /// Child systems are not checked here; Unity's IsAlive checks them too by default.
        /// </summary>
        public bool IsAlive() { return emitting || particles.Length > 0; }

        public void Play() { emitting = true; paused = false; }
        public void Pause() { paused = true; }
        public void Stop() { emitting = false; paused = false; }

        public int GetParticles(Particle[] buffer)
        {
            int n = Math.Min(buffer.Length, particles.Length);
            Array.Copy(particles, buffer, n);
            return n;
        }

        public void SetParticles(Particle[] buffer, int size) { particles = buffer.Take(size).ToArray(); }

        internal override void EngineFrame(float dt)
        {
            if (paused) return;
            particles = particles.Select(p => { p.remainingLifetime -= dt; return p; }).Where(p => p.remainingLifetime > 0).ToArray();
            if (!emitting) return;
            elapsed += dt;
            toEmit += emissionRate * dt;
            int n = (int)toEmit;
            toEmit -= n;
            particles = particles.Concat(Enumerable.Repeat(new Particle { color = startColor, remainingLifetime = startLifetime }, n)).ToArray();
            if (elapsed >= duration && !loop) emitting = false;
        }
    }

    // A real GET, done when the constructor returns: http through the proxy named by the
    // http_proxy setting, file:// from disk.
    public sealed class WWW : IDisposable
    {
        public readonly string url;
        public byte[] bytes { get; private set; }
        public string error { get; private set; }
        public bool isDone { get { return true; } }
        public string text { get { return error != null || bytes == null ? "" : new UTF8Encoding(false).GetString(bytes); } }
        public Texture2D texture { get { return error != null ? new Texture2D(8, 8) : Texture2D.DecodePNG(bytes); } }

        public WWW(string url)
        {
            this.url = url;
            try
            {
                if (url.StartsWith("file://")) { bytes = File.ReadAllBytes(url.Substring(7)); return; }
                string proxy = Environment.GetEnvironmentVariable("http_proxy");
                HttpClientHandler handler = new HttpClientHandler { UseProxy = !string.IsNullOrEmpty(proxy) };
                if (handler.UseProxy) handler.Proxy = new WebProxy(proxy);
                using (HttpClient client = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(10) })
                using (HttpResponseMessage response = client.GetAsync(url).GetAwaiter().GetResult())
                {
                    bytes = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                    if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e) { error = e.Message; }
        }

        public void Dispose() { }
    }
}
