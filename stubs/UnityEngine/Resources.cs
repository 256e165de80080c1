// Stand-in for the Unity engine (UnityEngine): Resources, reading the Resources folder beside the program (one asset a file).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
  public static class Resources {
    static readonly Dictionary<(string, Type), Object> cache = new Dictionary<(string, Type), Object>();

    static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

    /// <summary>The asset "folder/name" (file name without extension), or null.</summary>
    public static T Load<T>(string path) where T : Object {
      path = path.Trim('/');
      int slash = path.LastIndexOf('/');
      string folder = slash < 0 ? "" : path.Substring(0, slash), name = path.Substring(slash + 1);
      var file = Files(folder).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == name);
      return file == null ? null : (T)Asset(folder, file, typeof(T));
    }

    /// <summary>Every asset directly in the folder.</summary>
    public static Object[] LoadAll(string path, Type systemTypeInstance) {
      path = path.Trim('/');
      return Files(path).Select(f => Asset(path, f, systemTypeInstance)).ToArray();
    }

    public static T[] LoadAll<T>(string path) where T : Object => LoadAll(path, typeof(T)).Cast<T>().ToArray();

    static IEnumerable<string> Files(string folder) {
      var dir = Path.Combine(Root, folder);
      if (!Directory.Exists(dir)) return Enumerable.Empty<string>();
      return Directory.GetFiles(dir).Where(f => !f.EndsWith(".meta") && !Path.GetFileName(f).StartsWith("."))
        .OrderBy(f => f, StringComparer.Ordinal);
    }

    static Object Asset(string folder, string file, Type type) {
      string name = Path.GetFileNameWithoutExtension(file);
      var key = (folder + "/" + name, type);
      if (cache.TryGetValue(key, out var asset)) return asset;
      // Each file becomes a new, empty instance of the requested type with only its name set,
      // whatever the file holds. Unity loads the asset's data and returns only assets of that
      // type.
      asset = (Object)Activator.CreateInstance(type, true);
      asset.name = name;
      return cache[key] = asset;
    }
  }
}
