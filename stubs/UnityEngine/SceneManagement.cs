// Stand-in for the Unity engine (UnityEngine.SceneManagement): scene requests are recorded, not loaded.
namespace UnityEngine.SceneManagement {
  public static class SceneManager {
    /// <summary>Records the request in EngineHost.RequestedScene.</summary>
    public static void LoadScene(string sceneName) => EngineHost.RequestedScene = sceneName;
  }
}
