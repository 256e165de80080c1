// Stand-in for the Unity engine (UnityEngine): Object (destroyed equals null, Instantiate, Destroy).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine {
  public class Object {
    internal bool destroyed;
    string m_Name;

    public virtual string name { get => m_Name; set => m_Name = value; }

    internal static bool IsNull(Object o) => o is null || o.destroyed;

    public static bool operator ==(Object x, Object y) =>
      IsNull(x) || IsNull(y) ? IsNull(x) && IsNull(y) : ReferenceEquals(x, y);
    public static bool operator !=(Object x, Object y) => !(x == y);
    public static implicit operator bool(Object exists) => !IsNull(exists);

    public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;
    public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);
    public override string ToString() => name + " (" + GetType().FullName + ")";

    public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, false);
    public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Clone(original, parent, true);

    /// <summary>Destroys at the end of the current frame step (at once outside a step).</summary>
    public static void Destroy(Object obj) {
      if (IsNull(obj)) return;
      if (!EngineHost.inStep) DestroyNow(obj);
      else if (!EngineHost.pendingDestroys.Contains(obj)) EngineHost.pendingDestroys.Add(obj);
    }

    public static void DestroyImmediate(Object obj) => DestroyNow(obj);

    internal static void DestroyNow(Object obj) {
      if (IsNull(obj)) return;
      // A Transform passed here is silently left alone in this stub, unlike Unity, which logs an
      // error because a Transform cannot be destroyed.
      if (obj is GameObject go) go.DestroyTree();
      else if (obj is Component c) { if (!(c is Transform)) c.gameObject.DestroyComponent(c); }
      else obj.destroyed = true;
    }

    static Object Clone(Object original, Transform parent, bool hasParent) {
      if (original is GameObject go) return CloneObject(go, parent, hasParent, null);
      if (original is Component c) {
        var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
        CloneObject(c.gameObject, parent, hasParent, map);
        return map[c];
      }
      // A plain Object is copied field by field and shallowly in this stub, unlike Unity, which
      // copies it through serialization so nested serializable data gets its own copy.
      var copy = (Object)original.MemberwiseClone();
      copy.name = original.name + "(Clone)";
      return copy;
    }

    static GameObject CloneObject(GameObject original, Transform parent, bool hasParent, Dictionary<Object, Object> map) {
      map ??= new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
      var root = CloneTree(original, map, original.name + "(Clone)");
      foreach (var pair in map)
        if (pair.Key is Component oc && !(oc is Transform)) CopyFields(oc, pair.Value, map);
      root.transform.localPosition = hasParent ? original.transform.localPosition : original.transform.position;
      if (hasParent && parent) root.transform.SetParent(parent, false);
      root.SetActive(original.activeSelf);
      return root;
    }

    static GameObject CloneTree(GameObject o, Dictionary<Object, Object> map, string name) {
      var clone = new GameObject(name, false) { tag = o.tag };
      map[o] = clone;
      Transform ot = o.transform;
      if (ot is RectTransform ort) ((RectTransform)clone.AddComponent(typeof(RectTransform))).sizeDelta = ort.sizeDelta;
      Transform ct = clone.transform;
      ct.localPosition = ot.localPosition;
      ct.localScale = ot.localScale;
      ct.rotation = ot.rotation;
      map[ot] = ct;
      for (int i = 1; i < o.components.Count; i++) {
        var oc = o.components[i];
        var cc = (Component)Activator.CreateInstance(oc.GetType(), true);
        if (oc is Behaviour ob) ((Behaviour)cc).m_Enabled = ob.m_Enabled;
        clone.Attach(cc);
        map[oc] = cc;
      }
      foreach (var child in ot.children.ToArray()) {
        var cg = CloneTree(child.gameObject, map, child.name);
        cg.transform.SetParent(ct, false);
        cg.m_Active = child.gameObject.m_Active;
      }
      return clone;
    }

    /// <summary>Copies the public and [SerializeField] instance fields as Unity's serialization would.</summary>
    static void CopyFields(object from, object to, Dictionary<Object, Object> map) {
      const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
      for (var t = from.GetType(); t != null && t != typeof(Object); t = t.BaseType)
        foreach (var f in t.GetFields(flags)) {
          if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false))) continue;
          f.SetValue(to, CopyValue(f.GetValue(from), map));
        }
    }

    static object CopyValue(object v, Dictionary<Object, Object> map) {
      switch (v) {
        case Object o:
          return map.TryGetValue(o, out var m) ? m : o;
        case Events.UnityEventBase e:
          return Activator.CreateInstance(e.GetType(), true);
        case Array a when a.Rank == 1:
          var copy = (Array)a.Clone();
          for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
          return copy;
        case IList l when v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>):
          var list = (IList)Activator.CreateInstance(v.GetType());
          foreach (var x in l) list.Add(Remap(x, map));
          return list;
        // Other values, nested serializable class instances included, stay shared with the
        // original in this stub, unlike Unity, which gives the clone its own deep copy of
        // serializable data.
        default:
          return v;
      }
    }

    static object Remap(object x, Dictionary<Object, Object> map) =>
      x is Object o && map.TryGetValue(o, out var m) ? m : x;
  }
}
