// Stand-in for the Unity engine (UnityEngine): media assets and their components as plain state (no sound, no rendering).
namespace UnityEngine {
  public class AudioClip : Object {
    /// <summary>0 for the placeholder files.</summary>
    public float length => 0f;
  }

  public class AudioSource : Behaviour {
    [SerializeField] AudioClip m_Clip;
    [SerializeField] bool m_Loop, m_Mute;
    [SerializeField] float m_Pitch = 1f, m_Volume = 1f;

    public AudioClip clip { get => m_Clip; set => m_Clip = value; }
    public bool isPlaying { get; private set; }
    public bool loop { get => m_Loop; set => m_Loop = value; }
    public bool mute { get => m_Mute; set => m_Mute = value; }
    public float pitch { get => m_Pitch; set => m_Pitch = value; }
    /// <summary>
    /// Unlike Unity, this stub never advances the playback position; it stays where it was set.
    /// </summary>
    public float time { get; set; }
    public float volume { get => m_Volume; set => m_Volume = value; }

    /// <summary>
    /// Only sets the flag, which stays true until Stop; unlike Unity, a non-looping clip never ends
    /// by itself.
    /// </summary>
    public void Play() => isPlaying = true;
    public void Stop() { isPlaying = false; time = 0; }
  }

  public class Texture : Object { }

  public class MovieTexture : Texture {
    AudioClip m_AudioClip;

    /// <summary>The movie's sound track (a clip of the same name).</summary>
    public AudioClip audioClip => m_AudioClip ??= new AudioClip { name = name };
    public bool loop { get; set; }
    public bool isPlaying { get; private set; }

    public void Play() => isPlaying = true;
    public void Stop() => isPlaying = false;
  }

  public class Sprite : Object { }

  public class SpriteRenderer : Component {
    [SerializeField] Sprite m_Sprite;
    [SerializeField] Color m_Color = Color.white;

    public Color color { get => m_Color; set => m_Color = value; }
    public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
  }

  public class ParticleSystem : Component {
    public bool isPlaying { get; private set; }
    public void Play() => isPlaying = true;
  }
}
