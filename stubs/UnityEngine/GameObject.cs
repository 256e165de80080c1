// Stand-in for the Unity engine (UnityEngine): GameObject (components, activation, tags, messages).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
  public sealed class GameObject : Object {
    internal readonly List<Component> components = new List<Component>();
    internal bool m_Active = true, dying;

    public GameObject() : this("New Game Object") { }
    public GameObject(string name) : this(name, true) { }

    internal GameObject(string name, bool active) {
      this.name = name;
      m_Active = active;
      Attach(new Transform());
      EngineHost.objects.Add(this);
    }

    /// <summary>
    /// Any string is accepted as a tag in this stub, unlike Unity, which throws when the tag is not
    /// defined in the project's tag list.
    /// </summary>
    public string tag { get; set; } = "Untagged";
    public Transform transform => (Transform)components[0];
    public bool activeSelf => m_Active;
    public bool activeInHierarchy {
      get {
        var p = transform.m_Parent;
        return m_Active && !dying && !destroyed && (p is null || p.gameObject.activeInHierarchy);
      }
    }

    public void SetActive(bool value) {
      if (m_Active == value || destroyed) return;
      bool was = activeInHierarchy;
      m_Active = value;
      bool now = activeInHierarchy;
      if (now && !was) ActivateTree();
      else if (was && !now) DeactivateTree();
    }

    /// <summary>Awake then OnEnable per component, parents before children.</summary>
    internal void ActivateTree() {
      foreach (var c in components.ToArray()) c.Activate();
      foreach (var t in transform.children.ToArray())
        if (t.gameObject.activeInHierarchy) t.gameObject.ActivateTree();
    }

    internal void DeactivateTree() {
      foreach (var c in components.ToArray()) c.Deactivate();
      foreach (var t in transform.children.ToArray()) t.gameObject.DeactivateTree();
    }

    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

    public Component AddComponent(Type componentType) {
      if (componentType == typeof(Transform)) return transform;
      if (componentType == typeof(RectTransform)) {
        if (transform is RectTransform r) return r;
        var rt = new RectTransform { gameObject = this };
        transform.ReplaceWith(rt);
        EngineHost.components[EngineHost.components.IndexOf(components[0])] = rt;
        components[0].destroyed = true;
        components[0] = rt;
        return rt;
      }
      foreach (RequireComponent rc in componentType.GetCustomAttributes(typeof(RequireComponent), true))
        if (rc.m_Type0 != null && GetComponent(rc.m_Type0) == null) AddComponent(rc.m_Type0);
      var c = (Component)Activator.CreateInstance(componentType, true);
      Attach(c);
      c.Activate();
      return c;
    }

    internal void Attach(Component c) {
      c.gameObject = this;
      components.Add(c);
      EngineHost.components.Add(c);
    }

    /// <summary>Unconstrained, as in Unity: works with interfaces; null when missing.</summary>
    public T GetComponent<T>() {
      foreach (var c in components) if (c is T t) return t;
      return default;
    }

    internal Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

    public T[] GetComponents<T>() => components.OfType<T>().ToArray();

    /// <summary>This object's components first, then the children's, depth-first.</summary>
    public T[] GetComponentsInChildren<T>(bool includeInactive) {
      var list = new List<T>();
      Collect(list, includeInactive);
      return list.ToArray();
    }

    public T GetComponentInChildren<T>() {
      var all = GetComponentsInChildren<T>(false);
      return all.Length > 0 ? all[0] : default;
    }

    void Collect<T>(List<T> list, bool includeInactive) {
      if (!includeInactive && !activeInHierarchy) return;
      list.AddRange(components.OfType<T>());
      foreach (var t in transform.children) t.gameObject.Collect(list, includeInactive);
    }

    /// <summary>The first active object with the tag, or null.</summary>
    public static GameObject FindGameObjectWithTag(string tag) =>
      EngineHost.objects.FirstOrDefault(go => go.tag == tag && go.activeInHierarchy);

    /// <summary>
    /// A message that no component can receive is ignored in this stub, unlike Unity, whose default
    /// RequireReceiver option logs an error.
    /// </summary>
    public void SendMessage(string methodName) {
      foreach (var c in components.ToArray()) if (!c.destroyed) EngineHost.Call(c, methodName, 0, null);
    }

    public void SendMessage(string methodName, object value) {
      foreach (var c in components.ToArray()) if (!c.destroyed) EngineHost.Call(c, methodName, 1, value);
    }

    internal void DestroyComponent(Component c) {
      c.Deactivate();
      if (c.awoken) EngineHost.Call(c, "OnDestroy", 0, null);
      components.Remove(c);
      c.Kill();
    }

    internal void DestroyTree() {
      var all = new List<GameObject>();
      CollectTree(all);
      DeactivateTree();
      foreach (var g in all) g.dying = true;
      foreach (var g in all)
        foreach (var c in g.components.ToArray()) if (c.awoken && !c.destroyed) EngineHost.Call(c, "OnDestroy", 0, null);
      foreach (var g in all) {
        foreach (var c in g.components) c.Kill();
        g.destroyed = true;
        EngineHost.objects.Remove(g);
      }
      transform.m_Parent?.children.Remove(transform);
      transform.m_Parent = null;
    }

    void CollectTree(List<GameObject> all) {
      all.Add(this);
      foreach (var t in transform.children) t.gameObject.CollectTree(all);
    }
  }
}
