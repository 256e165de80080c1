/*
 * Fills the info screen from the game held by GameManager and wires the back and start buttons.
 * Back returns to the game list without touching its saved page. Start clears that page, records
 * the game as last played and loads its scene, but only when the full version is available.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameInfoScreenGUIController : MonoBehaviour
{
    public Text titleText;
    public Text descriptionText;
    public Image thumbnailImage;
    public GUIButtonWidget backButton;
    public GUIButtonWidget startButton;

    #region UNITY_CALLBACKS
    private void Start()
    {
        titleText.text = GameManager.GetGame().GetTitleTag();
        descriptionText.text = GameManager.GetGame().GetDescriptionTag();
        thumbnailImage.sprite = GameManager.GetGame().GetThumbHorizontal();

        backButton.OnChange.AddListener(ExitScreen);
        startButton.OnChange.AddListener(StartGame);
    }
    #endregion

    #region EVENTS
    protected void ExitScreen()
    {
        SceneManager.LoadScene("GameListScene");
    }

    /// <summary>
    /// Clearing startPage makes the game list open at its first page the next time it loads,
    /// instead of at the page saved when this game was picked.
    /// </summary>
    protected void StartGame()
    {
        // reset games list page
        GameListScreenGUIController.startPage = -1;

        if (GameManager.GetGame().IsFullVersionAvailable())
        {
            GameManager.GetProfile().AddLastPlayedGame(GameManager.GetGame());
            SceneManager.LoadScene(GameManager.GetGame().GetSceneName());
        }
    }
    #endregion
}
