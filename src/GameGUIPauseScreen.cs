/*
 * Pause window: Show hides the resume button and displays the window content, while choosing next
 * or previous stage hides that content and reveals the resume button, which cancels the window
 * like the cancel button.
 */
using UnityEngine;

using UnityEngine.UI;

/**
 * GameGUIPauseScreen.
 */
public class GameGUIPauseScreen : GUIWindowWidget
{
    public GUIButtonWidget settingsButton;

    public GUIButtonWidget previousStageButton;
    public GUIButtonWidget nextStageButton;

    public GUIButtonWidget resumeButton;

    // Automatically dependent objects
    public GameObject windowGameObject;
    public ProfileThumb profileThumb;

    // Override Awake
    protected override void Awake()
    {
    	base.Awake ();

        resumeButton.OnChange.AddListener(delegate {
            // Cancel runs OnCanceled, raises OnCancel and, with autoHide, hides this window.
            this.Cancel();
        });

        nextStageButton.OnChange.AddListener(delegate {
            resumeButton.Show();
            windowGameObject.SetActive(false);
        });

        previousStageButton.OnChange.AddListener(delegate {
            resumeButton.Show();
            windowGameObject.SetActive(false);
        });

		// add modified profile thumb
        profileThumb.SetProfile(GameManager.GetProfile());
    }

    public override void Show ()
    {
        base.Show();
        resumeButton.Hide();
        windowGameObject.SetActive(true);
    }
}
