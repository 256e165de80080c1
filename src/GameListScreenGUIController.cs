/*
 * Builds the game list screen at start: one cloned panel per category, with a recently played
 * panel first when the profile has any, and one cloned thumbnail per game inside each panel. The
 * static startPage keeps the scrolled page across scene loads, so coming back from the info screen
 * restores it, while exiting or starting a game resets it. Clicking a thumbnail opens the info
 * scene for full-version games and a video preview window for the rest.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

using System.Collections.Generic;

public class GameListScreenGUIController : MonoBehaviour
{
    /// <summary>
    /// -1 means no saved page. Static fields survive scene loads, which lets the page outlive this
    /// screen.
    /// </summary>
    [HideInInspector]
    public static int startPage = -1;

    public GameVideoPreviewWindow gameVideoPreviewWindow;
    public GUIButtonWidget exitButton;
    public GameObject categoryPanelPattern;
    public GameObject gameThumbPattern;
    public ScrollRect scrollView;

    #region UNITY_CALLBACKS
    private void Start()
    {
        // listen to events
        exitButton.OnChange.AddListener(ExitScene);

        List<GameCategory> categories = GameCategoryRepository.GetInstance().FindAll();

        // insert recently played games if needed
        if (GameManager.GetProfile().GetLastPlayedGames().Count > 0)
        {
            // Inserting at index 0 puts the recently played panel on top and shifts every other
            // category down one slot.
            categories.Insert(0, new RecentlyPlayedGameCategory());
        }

        for (int i = 0; i < categories.Count; i++)
        {
            GameCategory category = categories[i];

            // create game category panel
            GameObject categoryPanel = GameObject.Instantiate(categoryPanelPattern, scrollView.content);
            CategoryPanel categoryPanelComponent = categoryPanel.GetComponent<CategoryPanel>();
            categoryPanelComponent.SetGameCategory(category);
            // Panels stack 515 units apart starting at -15, so the third panel (i = 2) sits at y =
            // -1045.
            categoryPanel.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, -15 + (i * -515), 0);

            for (int j = 0; j < category.GetGames().Count; j++)
            {
                Game game = category.GetGames()[j];

                // create game thumb
                GameObject gameThumb = GameObject.Instantiate(gameThumbPattern, categoryPanel.transform);
                GameThumb gameThumbComponent = gameThumb.GetComponent<GameThumb>();
                gameThumbComponent.SetGame(game);
                // Thumbs run left to right 310 units apart from -640, so the fourth (j = 3) sits
                // at x = 290.
                gameThumb.GetComponent<RectTransform>().anchoredPosition = new Vector3(-640 + (j * 310), -243, 0);
                // game is declared inside the loop body, so each listener keeps its own game.
                gameThumb.GetComponent<GUIButtonWidget>().OnChange.AddListener(() => { StartGame(game); });
            }
        }

        // destroy unused patterns
        GameObject.DestroyImmediate(categoryPanelPattern);
        GameObject.DestroyImmediate(gameThumbPattern);

        // if there is game page saved - navigate to it
        if (startPage > -1)
        {
            scrollView.verticalScrollbar.GetComponent<ScrollbarAdvanced>().ImmediatelyScrollToPage(startPage);
        }
        // reset the page to ensure a list will run from the first page
        startPage = -1;
    }
    #endregion

    #region EVENTS
    /// <summary>
    /// The current page is saved before leaving so the list reopens there when the player backs out
    /// of the info scene.
    /// </summary>
    private void StartGame(Game game)
    {
        startPage = scrollView.verticalScrollbar.GetComponent<ScrollbarAdvanced>().GetCurrentPage();

        if (game.IsFullVersionAvailable())
        {
            GameManager.SetGame(game);
            SceneManager.LoadScene("GameInfoScene");
        }
        else
        {
            gameVideoPreviewWindow.SetGame(game);
            gameVideoPreviewWindow.Show();
        }
    }

    private void ExitScene()
    {
        // reset the page to ensure a list will run from the first page
        startPage = -1;

        // go to profiles list
        SceneManager.LoadScene("ProfileListScene");
    }
    #endregion

    #region INNER
    /// <summary>
    /// Presents the profile's last played games as a category, asking the profile on each GetGames
    /// call instead of storing games itself.
    /// </summary>
    private class RecentlyPlayedGameCategory : GameCategory
    {
        public RecentlyPlayedGameCategory()
        {
            id = "RecentlyPlayed";
        }

        public override List<Game> GetGames()
        {
            return GameManager.GetProfile().GetLastPlayedGames();
        }
    }
    #endregion
}
