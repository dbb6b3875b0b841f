// A plain stand-in for the Unity engine (objects, GameObjects, components, Transform, colliders,
// renderers, audio, inspector attributes). Not Unity: nothing is rendered, simulated or played.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    /// <summary>Base of every engine object. A destroyed object compares equal to null ("fake null").</summary>
    public class Object
    {
        [NonSerialized] internal string objName;
        [NonSerialized] internal bool destroyed;
        static int lastInstanceID;
        readonly int instanceID = ++lastInstanceID;

        /// <summary>A number of its own for each object.</summary>
        public int GetInstanceID() { return instanceID; }

        public string name
        {
            get { var c = this as Component; return (object)c != null && (object)c.go != null ? c.go.objName : objName; }
            set { var c = this as Component; if ((object)c != null && (object)c.go != null) c.go.objName = value; else objName = value; }
        }

        static bool IsNull(Object o) { return (object)o == null || o.destroyed; }

        public static implicit operator bool(Object o) { return !IsNull(o); }

        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override bool Equals(object other)
        {
            if (other != null && !(other is Object)) return false;
            return this == (Object)other;
        }

        public override int GetHashCode() { return base.GetHashCode(); }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        /// <summary>The first component of that type on an active object, null when there is none.</summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (var go in GameObject.all)
                if (go.activeInHierarchy)
                    foreach (var c in go.components) if (c is T) return (T)(object)c;
            return null;
        }

        /// <summary>Copies a GameObject (or a component's GameObject) with its children, components and
        /// serialized fields; references inside the copy point to the copies. The copy is a root object.</summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            var comp = original as Component;
            var rootGo = (object)comp != null ? comp.go : original as GameObject;
            if ((object)rootGo == null)
            {
                var copy = (Object)Activator.CreateInstance(original.GetType(), true);
                map[original] = copy;
                Serialization.CopyFields(original, copy, map, 0);
                copy.name = original.name + "(Clone)";
                return (T)copy;
            }
            var rootCopy = CloneHierarchy(rootGo, null, map);
            foreach (var pair in map)
                if (pair.Key is Component) Serialization.CopyFields(pair.Key, pair.Value, map, 0);
            rootCopy.objName = rootGo.objName + "(Clone)";
            rootCopy.transform.localPosition = rootGo.transform.position;
            rootCopy.SetActive(rootGo.activeSelf);
            return (T)map[original];
        }

        static GameObject CloneHierarchy(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(src.objName);
            copy.activeSelf = parent != null && src.activeSelf;
            copy.layer = src.layer;
            copy.tag = src.tag;
            if (parent != null) copy.transform.SetParent(parent, false);
            map[src] = copy;
            foreach (var c in src.components)
                map[c] = c is Transform ? copy.transform : copy.AddComponent(c.GetType());
            foreach (var child in src.transform.kids)
                CloneHierarchy(child.go, copy.transform, map);
            return copy;
        }

        /// <summary>Destroys a GameObject with its children and components (OnDisable, then OnDestroy),
        /// or one component.</summary>
        public static void Destroy(Object obj)
        {
            if (IsNull(obj)) return;
            var go = obj as GameObject;
            var comp = obj as Component;
            if ((object)go != null)
            {
                if (go.dying) return;
                go.dying = true;
                go.Refresh();
                go.DestroyComponents();
            }
            else if ((object)comp != null)
            {
                if (comp is Transform) { Debug.LogError("Can't destroy Transform component of '" + comp.name + "'."); return; }
                if (comp.dying) return;
                comp.dying = true;
                comp.Refresh();
                comp.DestroyNow();
            }
            else obj.destroyed = true;
        }
    }

    /// <summary>An object of the scene: a Transform, components and children.</summary>
    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool dying;
        readonly Transform tr;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            objName = name;
            activeSelf = true;
            tag = "Untagged";
            all.Add(this);
            tr = new Transform { go = this };
            components.Add(tr);
        }

        public Transform transform { get { return tr; } }
        public int layer { get; set; }
        public string tag { get; set; }
        public bool activeSelf { get; internal set; }

        public bool activeInHierarchy
        {
            get { return activeSelf && !dying && !destroyed && (tr.parentT == null || tr.parentT.go.activeInHierarchy); }
        }

        /// <summary>Activates or deactivates the object; OnEnable/OnDisable run on it and its children.</summary>
        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            Refresh();
        }

        // Brings every component of this object and its children in line with its activity.
        internal void Refresh()
        {
            foreach (var c in components.ToArray()) c.Refresh();
            foreach (var child in tr.kids.ToArray()) child.go.Refresh();
        }

        internal void DestroyComponents()
        {
            foreach (var c in components.ToArray()) c.DestroyNow();
            foreach (var child in tr.kids.ToArray()) child.go.DestroyComponents();
            if (tr.parentT != null) tr.parentT.kids.Remove(tr);
            all.Remove(this);
            destroyed = true;
        }

        /// <summary>Adds a component; Awake and OnEnable run at once when the object is active.</summary>
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        internal Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            c.Refresh();
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (var c in components) if (c is T) return (T)(object)c;
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (var c in components) if (c is T) list.Add((T)(object)c);
            return list.ToArray();
        }

        /// <summary>Components of this object and its children, depth first; inactive objects are skipped.</summary>
        public T[] GetComponentsInChildren<T>()
        {
            var list = new List<T>();
            CollectInChildren(list);
            return list.ToArray();
        }

        void CollectInChildren<T>(List<T> list)
        {
            if (!activeInHierarchy) return;
            list.AddRange(GetComponents<T>());
            foreach (var child in tr.kids) child.go.CollectInChildren(list);
        }

        /// <summary>The first active object with this name, or null.</summary>
        public static GameObject Find(string name)
        {
            foreach (var go in all) if (go.objName == name && go.activeInHierarchy) return go;
            return null;
        }

        /// <summary>Calls the named method on every component of an active object that declares it
        /// (private ones too), with the value when the method takes one parameter.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            if (!activeInHierarchy) return;
            bool received = false;
            foreach (var c in components.ToArray())
                if (!c.destroyed && Messages.Call(c, methodName, value, true)) received = true;
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }

    /// <summary>A part attached to a GameObject.</summary>
    public class Component : Object
    {
        [NonSerialized] internal GameObject go;
        [NonSerialized] internal bool awoken, enableCalled, started, dying;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }

        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
        public void SendMessage(string methodName, object value = null) { go.SendMessage(methodName, value); }

        internal virtual bool IsEnabled { get { return true; } }

        // Runs Awake once when the object first becomes active, then OnEnable/OnDisable as activity changes.
        internal void Refresh()
        {
            if (destroyed) return;
            bool active = go.activeInHierarchy && !dying;
            if (active && !awoken)
            {
                awoken = true;
                Messages.Call(this, "Awake", null, false);
                active = go.activeInHierarchy && !dying && !destroyed;
            }
            bool want = active && IsEnabled;
            if (want && !enableCalled) { enableCalled = true; Messages.Call(this, "OnEnable", null, false); }
            else if (!want && enableCalled) { enableCalled = false; Messages.Call(this, "OnDisable", null, false); }
            if (!go.activeInHierarchy || dying) PlayerLoop.StopAll(this);
        }

        internal void DestroyNow()
        {
            if (destroyed) return;
            dying = true;
            Refresh();
            if (awoken) { awoken = false; Messages.Call(this, "OnDestroy", null, false); }
            go.components.Remove(this);
            destroyed = true;
        }
    }

    /// <summary>A component that can be enabled and disabled.</summary>
    public class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;

        /// <summary>Turning it off runs OnDisable, on again OnEnable (when the object is active).</summary>
        public bool enabled
        {
            get { return m_Enabled; }
            set { if (m_Enabled == value) return; m_Enabled = value; Refresh(); }
        }

        public bool isActiveAndEnabled { get { return enableCalled; } }

        internal override bool IsEnabled { get { return m_Enabled; } }
    }

    /// <summary>Base of scripts: gets Unity's messages from the frame loop and runs coroutines.</summary>
    public class MonoBehaviour : Behaviour
    {
        /// <summary>Runs the routine up to its first yield now, the rest on later frames.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            return PlayerLoop.StartCoroutine(this, routine);
        }

        /// <summary>Starts the parameterless IEnumerator method of that name.</summary>
        public Coroutine StartCoroutine(string methodName)
        {
            var m = Messages.Find(GetType(), methodName, 0);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return StartCoroutine((IEnumerator)Messages.Invoke(m, this, new object[0]));
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null && ReferenceEquals(routine.owner, this)) PlayerLoop.Stop(routine);
        }
    }

    /// <summary>Position, rotation and place in the hierarchy of a GameObject. Enumerates its children.</summary>
    public class Transform : Component, IEnumerable
    {
        [NonSerialized] internal Transform parentT;
        [NonSerialized] internal List<Transform> kids = new List<Transform>();
        Vector3 localPos;
        Quaternion rot = Quaternion.identity;

        public Vector3 localPosition { get { return localPos; } set { localPos = value; } }

        /// <summary>World position: the parents' positions plus the local one (no rotation or scale).</summary>
        public Vector3 position
        {
            get { return parentT == null ? localPos : parentT.position + localPos; }
            set { localPos = parentT == null ? value : value - parentT.position; }
        }

        public Quaternion rotation { get { return rot; } set { rot = value; } }
        public Vector3 localScale = Vector3.one;
        public Vector3 eulerAngles, localEulerAngles;

        public Transform parent { get { return parentT; } set { SetParent(value); } }

        /// <summary>Moves the object under another (null: to the root); activity follows the new parent.</summary>
        public void SetParent(Transform parent, bool worldPositionStays = true)
        {
            var world = position;
            if (parentT != null) parentT.kids.Remove(this);
            parentT = parent;
            if (parent != null) parent.kids.Add(this);
            if (worldPositionStays) position = world;
            go.Refresh();
        }

        public int childCount { get { return kids.Count; } }
        public Transform GetChild(int index) { return kids[index]; }
        public IEnumerator GetEnumerator() { return kids.ToArray().GetEnumerator(); }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; }
    }

    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 offset { get; set; }
        public Vector2 size { get; set; }
    }

    /// <summary>What OnCollision*2D receives; the host or a test builds it from its contacts.</summary>
    public class Collision2D
    {
        public Collision2D(params ContactPoint2D[] contacts) { this.contacts = contacts; }
        public ContactPoint2D[] contacts { get; private set; }
    }

    /// <summary>One contact: collider is the incoming collider, otherCollider the receiver's own.</summary>
    public struct ContactPoint2D
    {
        public ContactPoint2D(Collider2D collider, Collider2D otherCollider, Vector2 point, Vector2 normal) : this()
        {
            this.collider = collider; this.otherCollider = otherCollider; this.point = point; this.normal = normal;
        }
        public Collider2D collider { get; private set; }
        public Collider2D otherCollider { get; private set; }
        public Vector2 point { get; private set; }
        public Vector2 normal { get; private set; }
    }

    /// <summary>Holds a velocity; nothing moves it.</summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
    }

    public class Material : Object
    {
        public Vector2 mainTextureOffset { get; set; }
    }

    public class Renderer : Component
    {
        Material mat;
        /// <summary>The renderer's own material, made on first use.</summary>
        public Material material { get { return mat ?? (mat = new Material()); } set { mat = value; } }
    }

    public class MeshRenderer : Renderer { }

    public class AudioClip : Object { }

    /// <summary>Plays nothing; records each clip it was asked to play in PlayedClips (host/test member).</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, mute;
        public float volume = 1f;
        [field: NonSerialized] public bool isPlaying { get; private set; }
        [NonSerialized] public List<AudioClip> PlayedClips = new List<AudioClip>();

        public void Play() { isPlaying = true; PlayedClips.Add(clip); }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip) { PlayedClips.Add(clip); }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public readonly string header;
        public HeaderAttribute(string header) { this.header = header; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    // Finds Unity's messages by name (public or private, the most derived declaration) and calls them.
    static class Messages
    {
        static readonly Dictionary<Type, Dictionary<string, MethodInfo[]>> cache = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static MethodInfo[] Declared(Type type, string name)
        {
            Dictionary<string, MethodInfo[]> byName;
            if (!cache.TryGetValue(type, out byName)) cache[type] = byName = new Dictionary<string, MethodInfo[]>();
            MethodInfo[] found;
            if (byName.TryGetValue(name, out found)) return found;
            found = new MethodInfo[0];
            for (var t = type; t != null && t != typeof(Component); t = t.BaseType)
            {
                found = Array.FindAll(t.GetMethods(Flags), m => m.Name == name && m.GetParameters().Length <= 1);
                if (found.Length > 0) break;
            }
            return byName[name] = found;
        }

        internal static MethodInfo Find(Type type, string name, int args)
        {
            return Array.Find(Declared(type, name), m => m.GetParameters().Length == args);
        }

        /// <summary>Calls the message on the target; a coroutine message (returning IEnumerator) is started.</summary>
        internal static bool Call(Component target, string name, object value, bool withValue)
        {
            MethodInfo m = null;
            if (withValue)
                m = Array.Find(Declared(target.GetType(), name), x => x.GetParameters().Length == 1
                    && (value == null ? !x.GetParameters()[0].ParameterType.IsValueType : x.GetParameters()[0].ParameterType.IsInstanceOfType(value)));
            if (m == null) m = Find(target.GetType(), name, 0);
            if (m == null) return false;
            var result = Invoke(m, target, m.GetParameters().Length == 1 ? new[] { value } : new object[0]);
            var routine = result as IEnumerator;
            var mb = target as MonoBehaviour;
            if (routine != null && (object)mb != null) mb.StartCoroutine(routine);
            return true;
        }

        /// <summary>Invokes and lets the method's own exception through.</summary>
        internal static object Invoke(MethodInfo m, object target, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
        }
    }

    // Copies serialized fields as Instantiate does: public or [SerializeField] fields of user types (all fields
    // of the stand-ins), of serializable types; references to copied objects are remapped, nested data copied.
    static class Serialization
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth)
        {
            for (var t = src.GetType(); t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(Flags))
                    if (IsSerialized(f)) f.SetValue(dst, Copy(f.GetValue(src), map, depth));
        }

        static bool IsSerialized(FieldInfo f)
        {
            if (f.IsInitOnly || f.IsNotSerialized) return false;
            if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false) && f.DeclaringType.Assembly != typeof(Object).Assembly) return false;
            return IsSerializable(f.FieldType);
        }

        static bool IsSerializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (typeof(Delegate).IsAssignableFrom(t)) return false;
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializable(t.GetGenericArguments()[0]);
            if (t.Namespace != null && t.Namespace.StartsWith("System")) return false;
            return t.IsSerializable || (t.IsValueType && t.Assembly == typeof(Object).Assembly);
        }

        static object Copy(object v, Dictionary<Object, Object> map, int depth)
        {
            if (v == null || depth > 10) return null;
            var o = v as Object;
            if ((object)o != null) { Object m; return map.TryGetValue(o, out m) ? m : o; }
            var t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string) return v;
            var array = v as Array;
            if (array != null)
            {
                var a = Array.CreateInstance(t.GetElementType(), array.Length);
                for (int i = 0; i < a.Length; i++) a.SetValue(Copy(array.GetValue(i), map, depth + 1), i);
                return a;
            }
            var list = v as IList;
            if (list != null)
            {
                var l = (IList)Activator.CreateInstance(t);
                foreach (var e in list) l.Add(Copy(e, map, depth + 1));
                return l;
            }
            var copy = t.IsValueType ? v : Activator.CreateInstance(t, true);
            CopyFields(v, copy, map, depth + 1);
            return copy;
        }
    }
}
