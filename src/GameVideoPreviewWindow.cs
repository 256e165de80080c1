/*
 * Plays a game's preview movie in a window. SetGame loads the movie texture and title, Show starts
 * playback after the base window is shown, and Hide stops it.
 */
using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;

public class GameVideoPreviewWindow : GUIWindowWidget
{
    public PlayVideo playVideo;
    public Text gameTitleHeader;

    #region METHODS
    public void SetGame(Game game)
    {
        this.playVideo.SetMovie(game.GetMovieTexture());
        this.gameTitleHeader.text = game.GetTitle();
    }

    public override void Show()
    {
        base.Show();

        this.playVideo.Play();
    }

    public override void Hide()
    {
        base.Hide();

        this.playVideo.Stop();
    }
    #endregion
}
