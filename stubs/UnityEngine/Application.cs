// Stand-in for the Unity engine (UnityEngine): Application, SystemInfo, SystemLanguage, Time, Input, KeyCode, Debug.
using System;
using System.Globalization;
using System.IO;

namespace UnityEngine {
  public static class Application {
    /// <summary>$XDG_CONFIG_HOME (else ~/.config)/unity3d/DefaultCompany/GazeGames, created if missing.</summary>
    public static string persistentDataPath {
      get {
        var config = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
        if (string.IsNullOrEmpty(config))
          config = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config");
        var path = Path.Combine(config, "unity3d", "DefaultCompany", "GazeGames");
        Directory.CreateDirectory(path);
        return path;
      }
    }

    /// <summary>The build is not altered.</summary>
    public static bool genuine => true;

    /// <summary>The current culture's language (English name), Unknown if Unity has no such value.</summary>
    public static SystemLanguage systemLanguage {
      get {
        var culture = CultureInfo.CurrentCulture;
        if (culture.Name.Length == 0) return SystemLanguage.Unknown;
        var word = new CultureInfo(culture.TwoLetterISOLanguageName).EnglishName.Split(' ', '(')[0];
        if (word == "Serbian" || word == "Croatian" || word == "Bosnian") return SystemLanguage.SerboCroatian;
        return Enum.TryParse(word, false, out SystemLanguage l) ? l : SystemLanguage.Unknown;
      }
    }

    public static void OpenURL(string url) => EngineHost.OpenedURL = url;
    public static void Quit() => EngineHost.QuitCalled = true;
  }

  public static class SystemInfo {
    /// <summary>The machine id (/etc/machine-id), else the machine name.</summary>
    public static string deviceUniqueIdentifier {
      get {
        try {
          var id = File.ReadAllText("/etc/machine-id").Trim();
          if (id.Length > 0) return id;
        } catch (IOException) {
        } catch (UnauthorizedAccessException) {
        }
        return Environment.MachineName;
      }
    }
  }

  public enum SystemLanguage {
    Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
    Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean,
    Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian,
    Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
  }

  public static class Time {
    public static float deltaTime { get; internal set; }
    /// <summary>Seconds of frame time since the start (or the last EngineHost.Clear).</summary>
    public static float time => (float)EngineHost.time;
  }

  public static class Input {
    public static Vector3 mousePosition => EngineHost.MousePosition;
    /// <summary>Keys the host holds through EngineHost.SetKey.</summary>
    public static bool GetKey(KeyCode key) => EngineHost.keysHeld.Contains(key);
    /// <summary>True in the frame after a key was pressed.</summary>
    public static bool GetKeyDown(KeyCode key) => EngineHost.keysDown.Contains(key);
  }

  public enum KeyCode {
    None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
    RightShift = 303, LeftShift = 304, Mouse0 = 323
  }

  public static class Debug {
    public static void LogWarning(object message) => Console.Error.WriteLine("Warning: " + message);
    public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
  }
}
