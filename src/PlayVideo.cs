/*
 * Plays the MovieTexture currently assigned to rawImage, looping it together with its audio track
 * through audioSource. SetMovie swaps the texture and stops playback.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayVideo : MonoBehaviour
{
    private MovieTexture movieTexture;
    public AudioSource audioSource;

    public RawImage rawImage;

    public void Play()
    {
        movieTexture = (MovieTexture)rawImage.texture;

        // The texture and the audio loop together and are stopped before playing, so both restart
        // from the beginning in step.
        audioSource.loop = movieTexture.loop = true;
        audioSource.clip = movieTexture.audioClip;

        movieTexture.Stop();
        audioSource.Stop();

        movieTexture.Play();
        audioSource.Play();
    }

    public void Stop()
    {
        if (movieTexture != null)
            movieTexture.Stop();
        audioSource.Stop();
    }

    public void SetMovie(MovieTexture movieTexture)
    {
        rawImage.texture = movieTexture;
        Stop();
    }
}
