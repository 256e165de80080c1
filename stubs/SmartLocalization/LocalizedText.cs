// Stand-in for SmartLocalization's LocalizedText component, in the form the game uses: it keeps the `#Key#`
// markers of its object's Text translated, also after the text or the language changes.
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace SmartLocalization.Editor {
  public class LocalizedText : MonoBehaviour {
    Text label;
    string source;
    string written;

    void Awake () { label = GetComponent<Text>(); }

    void OnEnable () {
      LanguageManager.Instance.OnChangeLanguage += OnChangeLanguage;
      Refresh(true);
    }

    void OnDisable () { LanguageManager.Instance.OnChangeLanguage -= OnChangeLanguage; }

    void LateUpdate () { Refresh(false); }

    void OnChangeLanguage (LanguageManager languageManager) { Refresh(true); }

    /// <summary>A text the component did not write becomes the source; the source is written translated.</summary>
    void Refresh (bool force) {
      if (label == null) return;
      if (label.text != written) source = label.text;
      else if (!force) return;
      label.text = Translate(source);
      written = label.text;
    }

    /// <summary>The translation of a bare key, or the key itself when it is unknown (null for null).</summary>
    public static string GetTextValue (string key) {
      return LanguageManager.Instance.GetTextValue(key) ?? key;
    }

    /// <summary>Replaces every `#Key#` whose key is known; unknown keys and their markers stay.</summary>
    static string Translate (string text) {
      if (string.IsNullOrEmpty(text)) return text;
      StringBuilder result = new StringBuilder();
      int done = 0;
      while (true) {
        int start = text.IndexOf('#', done);
        int end = start < 0 ? -1 : text.IndexOf('#', start + 1);
        if (end < 0) break;
        string value = LanguageManager.Instance.GetTextValue(text.Substring(start + 1, end - start - 1));
        if (value == null) {
          result.Append(text, done, end - done);
          done = end;
        } else {
          result.Append(text, done, start - done).Append(value);
          done = end + 1;
        }
      }
      return result.Append(text, done, text.Length - done).ToString();
    }
  }
}
