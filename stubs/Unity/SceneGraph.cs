// Stand-in for the Unity engine's scene graph (GameObject, Transform, RectTransform) and Resources with placeholder assets, written for this project.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal bool m_ActiveSelf = true;
        internal bool m_Placeholder;
        internal readonly List<Component> m_Components = new List<Component>();
        internal Transform m_Transform;

        public GameObject(string name) : this(name, false, true) { }

        internal GameObject(string name, bool placeholder, bool inScene, bool makeTransform = true)
        {
            this.name = name;
            m_Placeholder = placeholder;
            if (makeTransform)
            {
                m_Transform = placeholder ? new RectTransform() : new Transform();
                m_Transform.m_GameObject = this;
                m_Components.Add(m_Transform);
            }
            if (inScene) EngineLoop.s_Roots.Add(this);
        }

        public Transform transform { get { return m_Transform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return m_ActiveSelf; } }
        public bool activeInHierarchy
        {
            get
            {
                for (var t = m_Transform; t != null; t = t.m_Parent) if (!t.m_GameObject.m_ActiveSelf) return false;
                return true;
            }
        }
        public void SetActive(bool value) { m_ActiveSelf = value; }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type == typeof(RectTransform) && !(m_Transform is RectTransform)) m_Transform.UpgradeToRect();
                return m_Transform;
            }
            var c = (Component)Activator.CreateInstance(type, true);
            c.m_GameObject = this;
            m_Components.Add(c);
            if (c is UnityEngine.EventSystems.UIBehaviour && !(m_Transform is RectTransform)) m_Transform.UpgradeToRect();
            if (c is MonoBehaviour mb) EngineLoop.RegisterBehaviour(mb);
            return c;
        }

        /// <summary>Inside a placeholder tree a missing (non-abstract) T is added.</summary>
        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (var c in m_Components) if (type.IsInstanceOfType(c) && !c.m_Destroyed) return c;
            if (m_Placeholder && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && !m_Destroyed) return AddComponent(type);
            return null;
        }
        public T[] GetComponents<T>() { return m_Components.Where(c => c is T && !c.m_Destroyed).Cast<T>().ToArray(); }
        public T GetComponentInChildren<T>()
        {
            var found = new List<T>();
            Collect(this, found);
            if (found.Count > 0) return found[0];
            return m_Placeholder ? GetComponent<T>() : default(T);
        }
        static void Collect<T>(GameObject go, List<T> res)
        {
            if (!go.m_ActiveSelf) return;
            foreach (var c in go.m_Components) if (c is T t && !c.m_Destroyed) res.Add(t);
            foreach (var ch in go.m_Transform.m_Children) Collect(ch.m_GameObject, res);
        }

        /// <summary>Finds an active object by name or by path "A/B/C" (by a path, as in Unity, below an active root an inactive one too). Non-Unity: when nothing is found,
        /// the path is looked up (and so created) under each placeholder root of the scene.</summary>
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            string path = name.TrimStart('/');
            int slash = path.IndexOf('/');
            string first = slash < 0 ? path : path.Substring(0, slash), rest = slash < 0 ? null : path.Substring(slash + 1);
            foreach (var root in EngineLoop.s_Roots.ToArray())
            {
                var hit = FindIn(root.m_Transform, first, rest);
                if (hit != null) return hit;
            }
            foreach (var root in EngineLoop.s_Roots.ToArray())
                if (root.m_Placeholder && root.m_ActiveSelf && !root.m_Destroyed)
                {
                    var t = root.m_Transform.Find(path);
                    if (t != null && (slash > 0 || t.m_GameObject.activeInHierarchy)) return t.m_GameObject;
                }
            return null;
        }
        static GameObject FindIn(Transform t, string first, string rest)
        {
            if (!t.m_GameObject.m_ActiveSelf || t.m_GameObject.m_Destroyed) return null;
            if (t.name == first)
            {
                if (rest == null) return t.m_GameObject;
                var r = t.Find(rest);
                if (r != null) return r.m_GameObject;
            }
            foreach (var c in t.m_Children.ToArray())
            {
                var hit = FindIn(c, first, rest);
                if (hit != null) return hit;
            }
            return null;
        }

        /// <summary>Non-Unity: makes a placeholder root object in the scene (the player's main scene "UIRoot").</summary>
        public static GameObject CreatePlaceholder(string name)
        {
            return new GameObject(name, true, true);
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform m_Parent;
        internal List<Transform> m_Children = new List<Transform>();
        internal Vector3 m_LocalPosition;
        internal Vector3 m_LocalEuler;
        internal Vector3 m_LocalScale = Vector3.one;

        public Transform parent { get { return m_Parent; } set { SetParent(value, true); } }
        public Transform root { get { var t = this; while (t.m_Parent != null) t = t.m_Parent; return t; } }
        public int childCount { get { return m_Children.Count; } }

        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            for (var a = p; a != null; a = a.m_Parent) if (a == this) throw new UnityException("Cannot make a transform its own ancestor");
            Vector3 world = position;
            Detach();
            m_Parent = p;
            if (p == null) EngineLoop.s_Roots.Add(m_GameObject); else p.m_Children.Add(this);
            if (worldPositionStays) position = world;
        }

        // Out of its parent's children (or the scene's roots).
        internal void Detach()
        {
            if (m_Parent != null) m_Parent.m_Children.Remove(this); else EngineLoop.s_Roots.Remove(m_GameObject);
            m_Parent = null;
        }

        List<Transform> Siblings() { return m_Parent != null ? m_Parent.m_Children : EngineLoop.s_Roots.Select(g => g.m_Transform).ToList(); }

        /// <summary>In a placeholder tree missing children up to index are created (named by their index).</summary>
        public Transform GetChild(int index)
        {
            if (index >= m_Children.Count && m_GameObject.m_Placeholder && index >= 0)
                while (m_Children.Count <= index) NewNode(m_Children.Count.ToString());
            if (index < 0 || index >= m_Children.Count) throw new UnityException("Transform child out of bounds");
            return m_Children[index];
        }

        /// <summary>Path with '/'; in a placeholder tree missing nodes along the path are created.</summary>
        public Transform Find(string n)
        {
            var t = this;
            foreach (var part in n.Split('/'))
            {
                if (part.Length == 0) continue;
                Transform hit = null;
                foreach (var c in t.m_Children) if (c.name == part) { hit = c; break; }
                if (hit == null)
                {
                    if (!t.m_GameObject.m_Placeholder) return null;
                    hit = t.NewNode(part);
                }
                t = hit;
            }
            return t;
        }

        Transform NewNode(string n)
        {
            var go = new GameObject(n, true, false);
            go.m_Transform.m_Parent = this;
            m_Children.Add(go.m_Transform);
            return go.m_Transform;
        }

        public int GetSiblingIndex() { return Siblings().IndexOf(this); }
        public void SetSiblingIndex(int index)
        {
            if (m_Parent == null)
            {
                var roots = EngineLoop.s_Roots; roots.Remove(m_GameObject);
                roots.Insert(Math.Max(0, Math.Min(index, roots.Count)), m_GameObject);
                return;
            }
            var list = m_Parent.m_Children; list.Remove(this);
            list.Insert(Math.Max(0, Math.Min(index, list.Count)), this);
        }
        public void SetAsFirstSibling() { SetSiblingIndex(0); }
        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }

        public IEnumerator GetEnumerator() { return m_Children.ToList().GetEnumerator(); }

        // Positions ignore the parents' rotation (enough for this stand-in).
        public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
        public Vector3 position
        {
            get { return m_Parent == null ? m_LocalPosition : m_Parent.position + Vector3.Scale(m_Parent.lossyScale, m_LocalPosition); }
            set
            {
                if (m_Parent == null) { m_LocalPosition = value; return; }
                Vector3 s = m_Parent.lossyScale, d = value - m_Parent.position;
                m_LocalPosition = new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
            }
        }
        public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }
        public Vector3 lossyScale { get { return m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale); } }
        public Vector3 localEulerAngles { get { return m_LocalEuler; } set { m_LocalEuler = value; } }
        public Vector3 eulerAngles
        {
            // Here eulerAngles adds the parent's angles axis by axis, whereas Unity composes
            // rotations, so the two agree only for turns about a single axis.
            get { return m_Parent == null ? m_LocalEuler : m_Parent.eulerAngles + m_LocalEuler; }
            set { m_LocalEuler = m_Parent == null ? value : value - m_Parent.eulerAngles; }
        }

        // AddComponent<RectTransform> / UI components turn a plain Transform into a RectTransform.
        internal void UpgradeToRect()
        {
            var r = new RectTransform { m_GameObject = m_GameObject, m_Parent = m_Parent, m_Children = m_Children, m_LocalPosition = m_LocalPosition, m_LocalEuler = m_LocalEuler, m_LocalScale = m_LocalScale };
            var sibs = m_Parent != null ? m_Parent.m_Children : null;
            if (sibs != null) sibs[sibs.IndexOf(this)] = r;
            foreach (var c in m_Children) c.m_Parent = r;
            m_GameObject.m_Components[m_GameObject.m_Components.IndexOf(this)] = r;
            m_GameObject.m_Transform = r;
            m_Destroyed = true;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);
        /// <summary>
        /// Here rect is centred on the object whatever its pivot, whereas Unity places rect by the
        /// pivot.
        /// </summary>
        public Rect rect { get { return new Rect(-0.5f * sizeDelta.x, -0.5f * sizeDelta.y, sizeDelta.x, sizeDelta.y); } }
    }

    /// <summary>Assets are not shipped: Load returns placeholders named after the asset.</summary>
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object
        {
            string key = typeof(T).FullName + ":" + path;
            if (s_Cache.TryGetValue(key, out var hit) && hit) return (T)hit;
            string n = path.Substring(path.LastIndexOf('/') + 1);
            Object o = null;
            if (typeof(T) == typeof(GameObject)) o = Shape(new GameObject(n, true, false), path);
            else if (typeof(T) == typeof(Sprite)) o = Sprite.Create(new Texture2D(4, 4) { name = n }, new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f));
            else if (typeof(T) == typeof(Texture2D)) o = new Texture2D(4, 4) { name = n };
            if (o != null) s_Cache[key] = o;
            return o as T;
        }
        static string[] s_Shapes;
        /// <summary>Non-Unity: what the code takes as given in a prefab but never names (PrefabShapes.txt,
        /// "asset-path node-path count|Component|"start text"|inactive"): the node gets that many children, that component,
        /// that start text in its Text, or starts inactive.</summary>
        static GameObject Shape(GameObject go, string path)
        {
            if (s_Shapes == null)
                using (var r = new System.IO.StreamReader(typeof(Resources).Assembly.GetManifestResourceStream("PrefabShapes.txt")))
                    s_Shapes = r.ReadToEnd().Split('\n');
            foreach (var line in s_Shapes)
            {
                var f = line.Trim().Split(' ');
                if (f.Length != 3 || f[0] != path) continue;
                var t = go.transform.Find(f[1]);
                if (int.TryParse(f[2], out int count)) t.GetChild(count - 1);
                else if (f[2].StartsWith("\"")) t.GetComponent<UI.Text>().text = f[2].Trim('"');
                else if (f[2] == "inactive") t.gameObject.SetActive(false);
                else t.gameObject.AddComponent(typeof(Resources).Assembly.GetType("UnityEngine.UI." + f[2]));
            }
            return go;
        }
        /// <summary>
        /// The returned operation is already done and nothing is unloaded, whereas Unity unloads
        /// unused assets and completes the operation later.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { m_Done = true }; }
    }
}
