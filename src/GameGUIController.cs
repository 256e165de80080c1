/*
 * Runs the in-game GUI and holds its static instance, set in Awake. Start wires the HUD pause
 * button, pause screen and settings screen to Pause, Resume, QuitGame and ShowSettings, each of
 * which swaps the visible screens and pauses or resumes the game controller. Quitting fires
 * onQuitGame, which fills a journal record, then loads the game list scene. The background and
 * cursor setters write to the profile preferences only when the value differs, then apply it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/**
 * GameGUIController.
 */
public class GameGUIController : MonoBehaviour
{
    // Custom event
    public UnityEngine.Events.UnityEvent onQuitGame = new UnityEngine.Events.UnityEvent();

    // Singleton instance
	protected static GameGUIController instance;
    	
    // Automatically dependent objects
    public GameGUIHUDOverlay HUDOverlay;
    public GameGUISettingsScreen settingsScreen;
    public GameGUIPauseScreen pauseScreen;

    public SpriteRenderer backgroundObject;
    public ScreenCursor screenCursor;

    //---------------------//
    // MonoBehaviour Hooks //
    //---------------------//

    /**
     * Return singleton.
     */
     public static GameGUIController GetInstance ()
    {
    	return instance;
    }
    
    // Reference dependent objects
    protected GameController gameController;
    /// <summary>
    /// Time.time at Start, used to measure the play's length.
    /// </summary>
    protected float startTime;
    
    /**
     * On awake.
     */
    private void Awake()
    {
    	// The last awakened instance is the one GetInstance returns.
    	instance = this;
    }

    /**
     * On start. 
     */
    private void Start()
    {
        gameController = GameController.GetInstance();

    	// HUD button
    	HUDOverlay.pauseButton.OnChange.AddListener (new UnityEngine.Events.UnityAction(Pause));
    	
    	// Menu actions
    	pauseScreen.OnCancel.AddListener (new UnityEngine.Events.UnityAction(Resume));
    	// Confirming the pause screen quits, cancelling it resumes.
    	pauseScreen.OnConfirm.AddListener (new UnityEngine.Events.UnityAction(QuitGame));
    	pauseScreen.settingsButton.OnChange.AddListener (new UnityEngine.Events.UnityAction(ShowSettings));
    	
    	// Back
    	settingsScreen.OnConfirm.AddListener (new UnityEngine.Events.UnityAction(Resume));

    	// Each play reaches the journal when the player quits it.
    	startTime = Time.time;
    	// RecordPlay runs as a listener of onQuitGame, before the scene load in QuitGame.
    	onQuitGame.AddListener (new UnityEngine.Events.UnityAction(RecordPlay));

        // Set preferences
        SetCursorType(GameManager.GetProfile().GetGamePreferences().GetCursorType());
        // Stored preferences are applied through the setters; their compare-before-write leaves
        // the profile unchanged here.
        SetBackgroundColor(GameManager.GetProfile().GetGamePreferences().GetBackgroundColor());
    }

    //---------//
    // Actions //
    //---------//

    /**
     * Pause game.
     */
    private void Pause ()
    {
    	// GUIs
    	HUDOverlay.Hide();
    	settingsScreen.Hide();
    	
    	pauseScreen.Show ();
    	
    	this.gameController.Pause();
    }
    
    /**
     * Resume game.
     */
    private void Resume ()
    {
    	// GUIs
    	HUDOverlay.Show();
    	pauseScreen.Hide();
    	// Resume hides both screens, so it serves both the pause screen's cancel and the settings
    	// screen's confirm.
    	settingsScreen.Hide();
    	
    	this.gameController.Resume();
    }
    
    /**
     * Quit game.
     */
    private void QuitGame ()
    {
    	// Dispatch event
    	onQuitGame.Invoke();
    	
    	// Exit game view
    	SceneManager.LoadScene ("GameListScene");
    }
    
    /**
     * Record the play in the journal: profile, game, difficulty, seconds played and score.
     */
    private void RecordPlay ()
    {
        GameJournalRecord record = GameJournalRecordRepository.GetInstance().New();
        record.SetProfile(GameManager.GetProfile());
        record.SetGame(GameManager.GetGame());
        record.SetDifficultyLevel(gameController.GetDifficulty().GetId());
        // Whole seconds since Start, truncated: started at 3.2 s and quit at 65.9 s gives 62.
        record.SetDuration((int) (Time.time - startTime));
        record.SetScore(gameController.GetScore());
    }

    /**
     * Show settings.
     */
    private void ShowSettings ()
    {
    	// GUIs
    	pauseScreen.Hide();
    	settingsScreen.Show ();
    }

    /**
     * Set background color.
     */
    public void SetBackgroundColor(string hexColor)
    {
        if (GameManager.GetProfile().GetGamePreferences().GetBackgroundColor() != hexColor)
        {
            GameManager.GetProfile().GetGamePreferences().SetBackgroundColor(hexColor);
        }

        // An empty color shows the background sprite; any other value hides it and sets the camera
        // background to the parsed color.
        if (hexColor == string.Empty)
        {
            backgroundObject.gameObject.SetActive(true);
        }
        else
        {
            backgroundObject.gameObject.SetActive(false);

            Color color = new Color();
            ColorUtility.TryParseHtmlString(hexColor, out color);
            Camera.main.backgroundColor = color;
        }
    }
    
    /**
     * Set cursor type.
     */
    public void SetCursorType(string cursorType)
    {
        if (GameManager.GetProfile().GetGamePreferences().GetCursorType() != cursorType)
        {
            GameManager.GetProfile().GetGamePreferences().SetCursorType(cursorType);
        }

        // Applied to the cursor even when the preference was already equal.
        screenCursor.SetCursorType(cursorType);
    }
}
