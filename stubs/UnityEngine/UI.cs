// Stand-in for the Unity engine (UnityEngine.UI, UnityEngine.EventSystems): UI widgets as plain state (no rendering, no layout).
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
  public class Selectable : MonoBehaviour {
    /// <summary>Makes the current EventSystem (if any) select this object.</summary>
    public virtual void Select() {
      var es = EventSystem.current;
      if (es != null) es.SetSelectedGameObject(gameObject);
    }
  }

  public abstract class Graphic : MonoBehaviour {
    [SerializeField] Color m_Color = Color.white;

    public virtual Color color { get => m_Color; set => m_Color = value; }
  }

  public class Text : Graphic {
    [SerializeField] string m_Text = "";

    public virtual string text { get => m_Text; set => m_Text = value; }
  }

  public class Image : Graphic {
    [SerializeField] Sprite m_Sprite;

    public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
  }

  public class RawImage : Graphic {
    [SerializeField] Texture m_Texture;

    public Texture texture { get => m_Texture; set => m_Texture = value; }
  }

  public class Button : Selectable {
    [SerializeField] UnityEvent m_OnClick = new UnityEvent();

    public UnityEvent onClick => m_OnClick;
  }

  public class InputField : Selectable {
    [SerializeField] string m_Text = "";
    [SerializeField] bool m_ReadOnly;
    [SerializeField] UnityEvent<string> m_OnValueChanged = new UnityEvent<string>();

    /// <summary>A new value moves the caret to its end and raises onValueChanged.</summary>
    public string text {
      get => m_Text;
      set {
        value ??= "";
        if (value == m_Text) return;
        m_Text = value;
        caretPosition = value.Length;
        m_OnValueChanged.Invoke(value);
      }
    }

    public int caretPosition { get; set; }
    public bool readOnly { get => m_ReadOnly; set => m_ReadOnly = value; }
    public UnityEvent<string> onValueChanged => m_OnValueChanged;

    bool m_ShouldActivate;

    /// <summary>As in Unity, the field is selected at its next LateUpdate, not at once.</summary>
    public void ActivateInputField() => m_ShouldActivate = true;

    void LateUpdate() {
      if (!m_ShouldActivate) return;
      m_ShouldActivate = false;
      Select();
    }
  }

  public class Scrollbar : Selectable {
    public enum Direction { LeftToRight, RightToLeft, BottomToTop, TopToBottom }

    [SerializeField] Direction m_Direction;
    [SerializeField] float m_Value;
    [SerializeField] UnityEvent<float> m_OnValueChanged = new UnityEvent<float>();

    public Direction direction { get => m_Direction; set => m_Direction = value; }

    /// <summary>Kept in [0, 1]; a new value raises onValueChanged.</summary>
    public float value {
      get => m_Value;
      set {
        value = Mathf.Clamp01(value);
        if (value == m_Value) return;
        m_Value = value;
        m_OnValueChanged.Invoke(value);
      }
    }

    public UnityEvent<float> onValueChanged => m_OnValueChanged;
  }

  public class ScrollRect : MonoBehaviour {
    [SerializeField] RectTransform m_Content, m_Viewport;
    [SerializeField] Scrollbar m_HorizontalScrollbar, m_VerticalScrollbar;

    public RectTransform content { get => m_Content; set => m_Content = value; }
    public RectTransform viewport { get => m_Viewport; set => m_Viewport = value; }
    public Scrollbar horizontalScrollbar { get => m_HorizontalScrollbar; set => m_HorizontalScrollbar = value; }
    public Scrollbar verticalScrollbar { get => m_VerticalScrollbar; set => m_VerticalScrollbar = value; }
  }
}

namespace UnityEngine.EventSystems {
  public class EventSystem : MonoBehaviour {
    /// <summary>The last enabled EventSystem.</summary>
    public static EventSystem current { get; private set; }

    public GameObject currentSelectedGameObject { get; private set; }

    /// <summary>
    /// This only records the object. Unity also sends deselect and select events to the old and new
    /// selection.
    /// </summary>
    public void SetSelectedGameObject(GameObject selected) => currentSelectedGameObject = selected;

    protected virtual void OnEnable() => current = this;

    /// <summary>
    /// Disabling the current system leaves null here, whereas Unity falls back to another enabled
    /// EventSystem. Unity's current is the first one enabled, not the last.
    /// </summary>
    protected virtual void OnDisable() {
      if (ReferenceEquals(current, this)) current = null;
    }
  }
}
