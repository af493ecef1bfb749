/*
 * Stand-in for Unity's engine (not Unity itself): objects, game objects, components and
 * transforms, with Unity's rules for destruction, cloning, lookup and parenting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool an = ReferenceEquals(a, null) || a.destroyed, bn = ReferenceEquals(b, null) || b.destroyed;
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        /// <summary>
        /// Compares references only, so a destroyed object is not Equal to null here. Unity's
        /// Equals applies the same null-when-destroyed rule as ==.
        /// </summary>
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        /// <summary>
        /// Uses the short type name, giving "Cube (GameObject)". Unity gives the
        /// namespace-qualified name, as in "Cube (UnityEngine.GameObject)".
        /// </summary>
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static void Destroy(Object obj) { Destroy(obj, 0); }

        public static void Destroy(Object obj, float t)
        {
            if (obj == null) return;
            Host.ScheduleDestroy(obj, t);
        }

        public static Object Instantiate(Object original) { return Cloner.Clone(original, null, null); }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Cloner.Clone(original, position, rotation);
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject go in Host.SceneObjects())
                if (go.activeInHierarchy)
                    found.AddRange(go.components.Where(c => type.IsInstanceOfType(c) && !c.destroyed));
            Array result = Array.CreateInstance(type, found.Count);
            for (int i = 0; i < found.Count; i++) result.SetValue(found[i], i);
            return (Object[])result;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isAsset;
        bool active = true;
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            isAsset = Host.creatingAssets;
            Host.Register(this);
            AddComponent<Transform>();
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            c.name = name;
            components.Add(c);
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.type) == null) AddComponent(r.type);
            Host.Added(c);
            return c;
        }

        public T GetComponent<T>() where T : class { return GetComponent(typeof(T)) as T; }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }

        public T[] GetComponentsInChildren<T>() where T : class
        {
            List<T> list = new List<T>();
            if (!activeInHierarchy) return list.ToArray();
            foreach (Component c in components)
                if (c is T && !c.destroyed) list.Add(c as T);
            foreach (Transform child in transform.children)
                list.AddRange(child.gameObject.GetComponentsInChildren<T>());
            return list.ToArray();
        }

        public void SetActive(bool value)
        {
            active = value;
            if (activeInHierarchy) Host.Activated(this);
        }

        public static GameObject Find(string name)
        {
            // Matches the whole name only. Unity's Find also accepts a path such as "Parent/Child"
            // and searches down the hierarchy.
            return Host.SceneObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        public static GameObject FindWithTag(string tag)
        {
            // Any tag string is accepted, and a tag no object carries gives null. Unity throws for
            // a tag that is not defined in its tag manager.
            return Host.SceneObjects().FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // An undefined tag gives an empty array here, where Unity throws.
            return Host.SceneObjects().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
        }

        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            // Adds only an empty Mesh and a MeshRenderer. Unity's primitive comes with its
            // built-in shape mesh and a matching collider.
            GameObject go = new GameObject(type.ToString());
            go.AddComponent<MeshFilter>().mesh = new Mesh();
            go.AddComponent<MeshRenderer>();
            return go;
        }
    }

    public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }

    public class Component : Object
    {
        internal bool awoken, started;
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public Renderer renderer { get { return gameObject.renderer; } }
        public AudioSource audio { get { return gameObject.audio; } }
        public Camera camera { get { return gameObject.camera; } }
        public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }
        public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
        public T[] GetComponentsInChildren<T>() where T : class { return gameObject.GetComponentsInChildren<T>(); }

        // Engine-side work of a built-in component once a frame (sound and particle time).
        internal virtual void EngineFrame(float dt) { }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field, so changing it calls no OnEnable or OnDisable, as Unity's enabled
        /// property does.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(System.Collections.IEnumerator routine) { return Host.StartCoroutine(this, routine); }

        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            // An unknown method name makes GetMethod return null, which leads to a
            // NullReferenceException here. Unity instead logs an error that the coroutine couldn't
            // be started.
            return StartCoroutine((System.Collections.IEnumerator)m.Invoke(this, null));
        }
    }

    public class Transform : Component
    {
        Vector3 localPos;
        Quaternion localRot = Quaternion.identity;
        Vector3 localScl = Vector3.one;
        Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
        public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
        public Vector3 localScale { get { return localScl; } set { localScl = value; } }

        Vector3 lossyScale { get { return parentT == null ? localScl : Vector3.Scale(parentT.lossyScale, localScl); } }

        public Vector3 position
        {
            get { return parentT == null ? localPos : parentT.localToWorldMatrix.MultiplyPoint3x4(localPos); }
            set
            {
                if (parentT == null) { localPos = value; return; }
                Vector3 p = Quaternion.Inverse(parentT.rotation) * (value - parentT.position), s = parentT.lossyScale;
                localPos = new Vector3(Div(p.x, s.x), Div(p.y, s.y), Div(p.z, s.z));
            }
        }

        public Quaternion rotation
        {
            get { return parentT == null ? localRot : parentT.rotation * localRot; }
            set { localRot = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
        }

        public Matrix4x4 localToWorldMatrix
        {
            get
            {
                Matrix4x4 local = Matrix4x4.TRS(localPos, localRot, localScl);
                return parentT == null ? local : parentT.localToWorldMatrix * local;
            }
        }

        public Transform parent
        {
            get { return parentT; }
            set
            {
                Vector3 p = position, s = lossyScale;
                Quaternion r = rotation;
                if (parentT != null) parentT.children.Remove(this);
                parentT = value;
                if (value != null) value.children.Add(this);
                position = p;
                rotation = r;
                Vector3 ps = parentT == null ? Vector3.one : parentT.lossyScale;
                localScl = new Vector3(Div(s.x, ps.x), Div(s.y, ps.y), Div(s.z, ps.z));
            }
        }

        // Joins a child under this transform keeping its local values, as a loaded scene or a clone does.
        internal void Attach(Transform child)
        {
            child.parentT = this;
            children.Add(child);
        }

        static float Div(float a, float b) { return b == 0 ? 0 : a / b; }

        public void Rotate(Vector3 eulerAngles) { localRot = localRot * Quaternion.Euler(eulerAngles); }

        public void Rotate(Vector3 axis, float angle) { localRot = localRot * Quaternion.AngleAxis(angle, axis); }

        public void Translate(Vector3 translation) { position = position + rotation * translation; }

        public void LookAt(Transform target) { LookAt(target, Vector3.up); }

        public void LookAt(Transform target, Vector3 worldUp)
        {
            rotation = Quaternion.LookRotation(target.position - position, worldUp);
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public readonly Type type;
        public RequireComponent(Type type) { this.type = type; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    // Instantiate: copies a whole hierarchy with its components' fields, pointing references
    // inside the hierarchy at the clones.
    static class Cloner
    {
        public static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            bool assets = Host.creatingAssets;
            Host.creatingAssets = false;
            Host.deferWake++;
            GameObject copy = CopyTree(source, null, map);
            copy.name = source.name + "(Clone)";
            if (position.HasValue) copy.transform.position = position.Value;
            if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            foreach (KeyValuePair<Object, Object> pair in map.ToList())
                if (pair.Key is Component && !(pair.Key is Transform)) CopyFields((Component)pair.Key, (Component)pair.Value, map);
            Host.deferWake--;
            Host.creatingAssets = assets;
            Host.Wake(copy);
            return original is GameObject ? (Object)copy : map[original];
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            go.SetActive(source.activeSelf);
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            if (parent != null) parent.Attach(go.transform);
            foreach (Component c in source.components.Skip(1))
            {
                Component cc = go.GetComponent(c.GetType());
                if (cc == null || map.ContainsKey(cc) || cc.GetType() != c.GetType()) cc = go.AddComponent(c.GetType());
                map[c] = cc;
            }
            foreach (Transform child in source.transform.children.ToList())
                CopyTree(child.gameObject, go.transform, map);
            return go;
        }

        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            bool engine = src.GetType().Assembly == typeof(Object).Assembly;
            for (Type t = src.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsDefined(typeof(NonSerializedAttribute), false) && (engine || f.IsPublic || f.IsDefined(typeof(SerializeField), false)))
                        f.SetValue(dst, Remap(f.GetValue(src), map));
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            Object o = value as Object;
            if (!ReferenceEquals(o, null)) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            Array a = value as Array;
            // Only arrays are copied. A List<T> field is handed to the clone as the same instance,
            // whereas Unity's Instantiate gives the clone its own copy of a serialized list.
            if (a == null) return value;
            Array copy = (Array)a.Clone();
            for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
            return copy;
        }
    }
}
