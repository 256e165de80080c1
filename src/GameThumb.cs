/*
 * Shows one game's title and thumbnail in the list and keeps the game. It enables the gameMovie
 * image only when the full game is not available, which is the case where a click opens the video
 * preview.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameThumb : MonoBehaviour
{
    public Text gameTitle;
    public Image gameThumb;
    public Image gameMovie;

    protected Game game;

    #region UNITY_CALLBACKS
    private void Start()
    {
    }

    private void Update()
    {
    }
    #endregion

    #region METHODS
    public void SetGame(Game game)
    {
        this.game = game;

        gameTitle.text = game.GetTitleTag();
        gameThumb.sprite = game.GetThumb();
        gameMovie.enabled = !ProductManager.IsFullGameAvailable(game);
    }
    #endregion
}
