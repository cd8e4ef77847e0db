// Stand-in for the Unity engine's Object, Component, Behaviour and MonoBehaviour (cloning, destroying), written for this project.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public class UnityException : Exception
    {
        public UnityException(string message) : base(message) { }
    }

    public class Object
    {
        internal bool m_Destroyed;
        string m_Name = "";

        public virtual string name { get { return m_Name; } set { m_Name = value; } }

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.m_Destroyed; }
        // Like Unity: a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool an = !a, bn = !b;
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return other is Object o ? this == o : (other == null && !this); }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Clone(original, parent); }

        /// <summary>Takes effect at the end of the frame (or t seconds of frame time later).</summary>
        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { if (obj) EngineLoop.QueueDestroy(obj, Time.time + t); }

        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go)
            {
                go.transform.Detach();
                MarkDestroyed(go);
            }
            else if (obj is Component c)
            {
                // Destroying a Transform is silently ignored here, while Unity refuses it with an
                // error message.
                if (c is Transform) return;
                c.m_GameObject.m_Components.Remove(c);
                KillComponent(c);
            }
            else obj.m_Destroyed = true;
        }

        static void MarkDestroyed(GameObject go)
        {
            foreach (var c in go.m_Components.ToArray()) KillComponent(c);
            foreach (var t in go.transform.m_Children.ToArray()) MarkDestroyed(t.m_GameObject);
            go.m_Destroyed = true;
        }

        static void KillComponent(Component c)
        {
            if (c.m_Destroyed) return;
            if (c is MonoBehaviour mb) { EngineLoop.CallMessage(mb, "OnDestroy"); EngineLoop.s_Behaviours.Remove(mb); }
            c.m_Destroyed = true;
        }

        // ---- cloning ----
        static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();

        static Object Clone(Object original, Transform parent)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.m_GameObject;
            if (src == null)
            {
                var copy = (Object)original.MemberwiseClone();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject root = CloneTree(src, map);
            var comps = new List<Component>();
            foreach (var kv in map) if (kv.Value is Component c && !(c is Transform)) { FixFields(c, map); comps.Add(c); }
            root.name = src.name + "(Clone)";
            if (parent == null) root.transform.m_LocalPosition = src.transform.position;
            root.transform.SetParent(parent, false);
            foreach (var c in comps) c.OnCloned();
            foreach (var c in comps) if (c is MonoBehaviour mb) EngineLoop.RegisterBehaviour(mb);
            return original is GameObject ? root : map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, src.m_Placeholder, false, false);
            go.m_ActiveSelf = src.m_ActiveSelf;
            map[src] = go;
            foreach (var comp in src.m_Components)
            {
                // MemberwiseClone copies every field, private and non-serialized ones included,
                // whereas Unity's Instantiate copies only serialized fields and leaves the others
                // at their initial values.
                var c = (Component)comp.MemberwiseClone();
                c.m_GameObject = go;
                go.m_Components.Add(c);
                map[comp] = c;
                if (c is Transform t) { go.m_Transform = t; t.m_Parent = null; t.m_Children = new List<Transform>(); }
            }
            foreach (var child in src.transform.m_Children)
            {
                if (child.m_GameObject.m_Destroyed) continue;
                var cg = CloneTree(child.m_GameObject, map);
                cg.m_Transform.m_Parent = go.m_Transform;
                go.m_Transform.m_Children.Add(cg.m_Transform);
            }
            return go;
        }

        static FieldInfo[] FieldsOf(Type type)
        {
            if (s_Fields.TryGetValue(type, out var fs)) return fs;
            var list = new List<FieldInfo>();
            for (var t = type; t != null && t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.FieldType.IsValueType && !f.IsInitOnly) list.Add(f);
            return s_Fields[type] = list.ToArray();
        }

        // References into the source tree point to the clone's counterparts; runtime listeners and
        // delegates are not copied (as in Unity); lists of engine objects are copied.
        static void FixFields(Component c, Dictionary<Object, Object> map)
        {
            // Reference fields not handled below, such as a List<int> or an instance of a plain
            // class, keep pointing at the original's object, so the clone shares it; Unity's
            // Instantiate gives the clone its own copy of serialized ones.
            foreach (var f in FieldsOf(c.GetType()))
            {
                object v = f.GetValue(c);
                if (v == null || v is string) continue;
                if (v is Object o) { if (map.TryGetValue(o, out var n)) f.SetValue(c, n); }
                else if (v is UnityEventBase) f.SetValue(c, Activator.CreateInstance(v.GetType()));
                else if (v is Delegate) f.SetValue(c, null);
                else if (v is Array arr && typeof(Object).IsAssignableFrom(arr.GetType().GetElementType()))
                {
                    var na = (Array)arr.Clone();
                    for (int i = 0; i < na.Length; i++) if (na.GetValue(i) is Object e && map.TryGetValue(e, out var n)) na.SetValue(n, i);
                    f.SetValue(c, na);
                }
                else if (v is IList list && v.GetType().IsGenericType && typeof(Object).IsAssignableFrom(v.GetType().GetGenericArguments()[0]))
                {
                    var nl = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var e in list) nl.Add(e is Object eo && map.TryGetValue(eo, out var n) ? n : e);
                    f.SetValue(c, nl);
                }
            }
        }
    }

    public class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject { get { return m_GameObject; } }
        public Transform transform { get { return m_GameObject == null ? null : m_GameObject.m_Transform; } }
        public override string name { get { return m_GameObject.name; } set { m_GameObject.name = value; } }

        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return m_GameObject.GetComponent(type); }
        public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(); }
        public T[] GetComponents<T>() { return m_GameObject.GetComponents<T>(); }

        /// <summary>Called on each component of a fresh clone after its references were remapped.</summary>
        internal virtual void OnCloned() { }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Setting this never sends OnEnable or OnDisable, which Unity does; it only changes
        /// whether the frame loop calls Start and Update.
        /// </summary>
        public bool enabled { get; set; } = true;
        public bool isActiveAndEnabled { get { return enabled && gameObject.activeInHierarchy; } }
    }

    /// <summary>Awake runs on AddComponent / Instantiate; Start before the first Update; Update each
    /// frame while active and in the scene (found by reflection, as Unity does).</summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool m_Started;

        public Coroutine StartCoroutine(IEnumerator routine) { return EngineLoop.StartCoroutine(this, routine); }
        public void StopCoroutine(Coroutine routine) { EngineLoop.StopCoroutine(this, routine); }

        internal override void OnCloned() { m_Started = false; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }
}

namespace UnityEngine.Scripting
{
    [AttributeUsage(AttributeTargets.All, Inherited = false)]
    public sealed class PreserveAttribute : Attribute { }
}
