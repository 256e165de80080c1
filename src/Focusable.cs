using UnityEngine;

/// <summary>
/// Tints the object with the focus colour while focused and the blur colour otherwise: its
/// SpriteRenderer if it has one, else its skeleton. Only the colour channels change; alpha stays
/// the object's own, since objects fade through it.
/// </summary>
public class Focusable : MonoBehaviour {

  [SerializeField]
  protected Color focusColor = new Color(1f, 1f, 1f, 1f);

  [SerializeField]
  protected Color blurColor = new Color(0.6f, 0.6f, 0.6f, 1f);

  /// <summary>
  /// Share of a colour change done per second.
  /// </summary>
  [SerializeField]
  protected float colorChangeSpeed = 4f;

  protected Color fromColor;
  protected Color targetColor;
  protected float progress = 1f;
  /// <summary>
  /// False until the first request, which shows its colour at once.
  /// </summary>
  protected bool isColorShown;

  private void OnFocus () {
    RequireFocusColor(false);
  }

  private void OnBlur () {
    RequireBlurColor(false);
  }

  /// <summary>
  /// Moves toward the focus colour, or jumps to it when immediately is true.
  /// </summary>
  public void RequireFocusColor (bool immediately) {
    RequireColor(focusColor, immediately);
  }

  /// <summary>
  /// Moves toward the blur colour, or jumps to it when immediately is true.
  /// </summary>
  public void RequireBlurColor (bool immediately) {
    RequireColor(blurColor, immediately);
  }

  protected void RequireColor (Color color, bool immediately) {
    if (!enabled) {
      return;
    }
    fromColor = isColorShown ? Color.Lerp(fromColor, targetColor, progress) : color;
    isColorShown = true;
    targetColor = color;
    progress = immediately ? 1f : 0f;
    ApplyColor();
  }

  private void Update () {
    if (progress >= 1f) {
      return;
    }
    progress = Mathf.MoveTowards(progress, 1f, colorChangeSpeed * Time.deltaTime);
    ApplyColor();
  }

  protected void ApplyColor () {
    Color color = Color.Lerp(fromColor, targetColor, progress);
    SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();
    if (spriteRenderer) {
      spriteRenderer.color = new Color(color.r, color.g, color.b, spriteRenderer.color.a);
      return;
    }
    SpineController spineController = GetComponent<SpineController>();
    if (spineController) {
      spineController.SetColor(color.r, color.g, color.b, spineController.GetAlpha());
    }
  }
}
