// Stand-in for the SmartLocalization asset: languages and texts read from plain files in the output folder,
// Resources/Localization/Languages.txt (`code|English name|native name|rtl`) and <code>.txt (`Key=Value`).
using System;
using System.Collections.Generic;
using System.IO;

namespace SmartLocalization {
  public class SmartCultureInfo {
    public string languageCode;
    public string englishName;
    public string nativeName;
    public bool isRightToLeft;
  }

  public delegate void ChangeLanguageEventHandler (LanguageManager thisLanguageManager);

  public class LanguageManager {
    static LanguageManager instance;
    static readonly string folder = Path.Combine(AppContext.BaseDirectory, "Resources", "Localization");

    readonly List<SmartCultureInfo> cultures = new List<SmartCultureInfo>();
    Dictionary<string, string> texts = new Dictionary<string, string>();

    /// <summary>The manager, loaded with English at first use.</summary>
    public static LanguageManager Instance {
      get {
        if (instance == null) {
          instance = new LanguageManager();
          instance.ChangeLanguage("en");
        }
        return instance;
      }
    }

    LanguageManager () {
      foreach (string line in ReadLines("Languages.txt")) {
        string[] parts = line.Split('|');
        if (parts.Length < 4) continue;
        cultures.Add(new SmartCultureInfo {
          languageCode = parts[0], englishName = parts[1], nativeName = parts[2],
          isRightToLeft = bool.Parse(parts[3])
        });
      }
    }

    public event ChangeLanguageEventHandler OnChangeLanguage;

    public SmartCultureInfo CurrentlyLoadedCulture { get; private set; }

    public List<SmartCultureInfo> GetSupportedLanguages () { return new List<SmartCultureInfo>(cultures); }

    /// <summary>Loads the texts of a supported language and tells the listeners; other codes are refused.</summary>
    public void ChangeLanguage (string languageCode) {
      SmartCultureInfo culture = cultures.Find(c => c.languageCode == languageCode);
      if (culture == null) throw new ArgumentException("Language not supported: " + languageCode, "languageCode");
      Dictionary<string, string> loaded = new Dictionary<string, string>();
      foreach (string line in ReadLines(languageCode + ".txt")) {
        int i = line.IndexOf('=');
        if (i > 0) loaded[line.Substring(0, i)] = line.Substring(i + 1);
      }
      texts = loaded;
      CurrentlyLoadedCulture = culture;
      OnChangeLanguage?.Invoke(this);
    }

    /// <summary>The text of the key in the current language, or null for an unknown key.</summary>
    public string GetTextValue (string key) {
      string value;
      return key != null && texts.TryGetValue(key, out value) ? value : null;
    }

    static IEnumerable<string> ReadLines (string file) {
      string path = Path.Combine(folder, file);
      if (!File.Exists(path)) yield break;
      foreach (string line in File.ReadAllLines(path)) {
        if (line.Trim().Length > 0) yield return line;
      }
    }
  }
}
