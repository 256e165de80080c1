// Stand-in for the Unity engine (UnityEngine): Component, Behaviour, MonoBehaviour, Transform, RectTransform.
using System.Collections.Generic;

namespace UnityEngine {
  public class Component : Object {
    internal bool awoken, live, started;

    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public override string name { get => gameObject.name; set => gameObject.name = value; }
    public string tag { get => gameObject.tag; set => gameObject.tag = value; }

    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public T[] GetComponents<T>() => gameObject.GetComponents<T>();
    public T[] GetComponentsInChildren<T>(bool includeInactive) => gameObject.GetComponentsInChildren<T>(includeInactive);
    public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
    public void SendMessage(string methodName) => gameObject.SendMessage(methodName);
    public void SendMessage(string methodName, object value) => gameObject.SendMessage(methodName, value);

    internal virtual bool IsEnabled => true;

    /// <summary>Awake (once), then OnEnable, when the object is active in the hierarchy.</summary>
    internal void Activate() {
      if (destroyed || !gameObject.activeInHierarchy) return;
      if (!awoken) {
        awoken = true;
        EngineHost.Call(this, "Awake", 0, null);
        if (destroyed || !gameObject.activeInHierarchy) return;
      }
      if (IsEnabled && !live) {
        live = true;
        EngineHost.Call(this, "OnEnable", 0, null);
      }
    }

    internal void Deactivate() {
      if (!live) return;
      live = false;
      EngineHost.Call(this, "OnDisable", 0, null);
    }

    internal void Kill() {
      destroyed = true;
      live = false;
      EngineHost.components.Remove(this);
      EngineHost.invokes.RemoveAll(i => ReferenceEquals(i.target, this));
    }
  }

  public class Behaviour : Component {
    internal bool m_Enabled = true;

    public bool enabled {
      get => m_Enabled;
      set {
        if (m_Enabled == value) return;
        m_Enabled = value;
        if (destroyed || gameObject == null) return;
        if (value) Activate(); else Deactivate();
      }
    }

    internal override bool IsEnabled => m_Enabled;
  }

  public class MonoBehaviour : Behaviour {
    protected MonoBehaviour() { }

    /// <summary>Calls the method after <paramref name="time"/> seconds of frame time (Time.time).</summary>
    public void Invoke(string methodName, float time) {
      if (!destroyed) EngineHost.invokes.Add(new EngineHost.Invocation(this, methodName, EngineHost.time + time));
    }

    public void CancelInvoke(string methodName) =>
      EngineHost.invokes.RemoveAll(i => ReferenceEquals(i.target, this) && i.method == methodName);

    public bool IsInvoking(string methodName) =>
      EngineHost.invokes.Exists(i => ReferenceEquals(i.target, this) && i.method == methodName);
  }

  /// <summary>Translation-only hierarchy: position = parent.position + localPosition.</summary>
  public class Transform : Component {
    internal Transform m_Parent;
    internal readonly List<Transform> children = new List<Transform>();
    Vector3 m_LocalPosition, m_LocalScale = Vector3.one;
    Quaternion m_Rotation = Quaternion.identity;

    internal Transform() { }

    public Transform parent { get => m_Parent; set => SetParent(value, true); }
    public void SetParent(Transform parent) => SetParent(parent, true);

    /// <summary>
    /// This overload is internal here, while Unity makes SetParent(Transform, bool) public; here
    /// other code reaches it only through parent and SetParent(Transform), which both keep the
    /// world position.
    /// </summary>
    internal void SetParent(Transform p, bool worldPositionStays) {
      if (IsNull(p)) p = null;
      if (ReferenceEquals(p, m_Parent)) return;
      var go = gameObject;
      bool was = go.activeInHierarchy;
      var world = position;
      m_Parent?.children.Remove(this);
      m_Parent = p;
      p?.children.Add(this);
      // Only the world position is kept here; Unity also keeps the world rotation and scale when
      // worldPositionStays is true.
      if (worldPositionStays) position = world;
      bool now = go.activeInHierarchy;
      if (now && !was) go.ActivateTree();
      else if (was && !now) go.DeactivateTree();
    }

    internal void ReplaceWith(Transform t) {
      t.m_Parent = m_Parent;
      if (m_Parent is not null) m_Parent.children[m_Parent.children.IndexOf(this)] = t;
      t.children.AddRange(children);
      foreach (var c in children) c.m_Parent = t;
      children.Clear();
      t.m_LocalPosition = m_LocalPosition;
      t.m_LocalScale = m_LocalScale;
      t.m_Rotation = m_Rotation;
    }

    public Vector3 localPosition { get => m_LocalPosition; set => m_LocalPosition = value; }
    public Vector3 position {
      get => m_Parent is null ? m_LocalPosition : m_Parent.position + m_LocalPosition;
      set => m_LocalPosition = m_Parent is null ? value : value - m_Parent.position;
    }
    public Vector3 localScale { get => m_LocalScale; set => m_LocalScale = value; }
    /// <summary>
    /// rotation is the object's own rotation here, with no parent involved, unlike Unity, where
    /// rotation and eulerAngles are world values that include the parents' rotations.
    /// </summary>
    public Quaternion rotation { get => m_Rotation; set => m_Rotation = value; }
    public Vector3 eulerAngles { get => m_Rotation.eulerAngles; set => m_Rotation = Quaternion.Euler(value.x, value.y, value.z); }
    public void Rotate(float xAngle, float yAngle, float zAngle) => m_Rotation = m_Rotation * Quaternion.Euler(xAngle, yAngle, zAngle);

    public int childCount => children.Count;
    public Transform GetChild(int index) => children[index];

    /// <summary>Child by name; "a/b" paths go down the hierarchy.</summary>
    public Transform Find(string n) {
      Transform t = this;
      foreach (var part in n.Split('/')) {
        t = t.children.Find(c => c.name == part);
        if (t is null) return null;
      }
      return t;
    }
  }

  /// <summary>anchoredPosition is the local x/y position (anchors at the parent's pivot); rect is centred on the pivot.</summary>
  public class RectTransform : Transform {
    public enum Axis { Horizontal, Vertical }

    internal RectTransform() { }

    public Vector2 anchoredPosition {
      get => localPosition;
      set => localPosition = new Vector3(value.x, value.y, localPosition.z);
    }
    public Vector2 sizeDelta { get; set; }
    public Rect rect => new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y);

    public void SetSizeWithCurrentAnchors(Axis axis, float size) {
      var s = sizeDelta;
      if (axis == Axis.Horizontal) s.x = size; else s.y = size;
      sizeDelta = s;
    }
  }
}
