/*
 * Wires the profile list scene's windows together, with the select-profile screen as the hub: each
 * listener hides one window and shows the next. Start chooses the first window, showing the
 * activation screen only when the product is not activated and this is the first Start since
 * launch. Confirming a profile stores it in GameManager and loads GameListScene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ProfileListScreenGUIController : MonoBehaviour
{
    public SelectProfileScreen selectProfileScreen;
    public ProfileWizardScreen profileWizardScreen;
    public SwitchLanguageWindow switchLanguageWindow;
    public GUIWindowWidget quitConfirmationWindow;
    public ProfileJournalScreen profileJournalScreen;
    public CreditsScreen creditsScreen;
    public ActivationScreen activationScreen;

    /// <summary>
    /// Static, so it survives scene reloads. Start sets it to true, so later loads of this scene
    /// skip the activation screen.
    /// </summary>
    public static bool hideActivationScreen = false;

    void Start()
    {
        selectProfileScreen.OnConfirm.AddListener(SelectPlayerAndStart);
        selectProfileScreen.updateProfileButton.OnChange.AddListener(ShowProfileWizardScreen);
        selectProfileScreen.createProfileButton.OnChange.AddListener(ShowProfileWizardScreen);

        profileWizardScreen.OnConfirm.AddListener(delegate ()
        {
            profileWizardScreen.Hide();
            // Reloaded before showing so a created or renamed profile appears; cancel shows the
            // list as it was.
            selectProfileScreen.Reload();
            selectProfileScreen.Show();
        });
        profileWizardScreen.OnCancel.AddListener(delegate ()
        {
            profileWizardScreen.Hide();
            selectProfileScreen.Show();
        });

        selectProfileScreen.viewProfileJournalButton.OnChange.AddListener(ShowProfileJournalScreen);
        profileJournalScreen.OnCancel.AddListener(() => { profileJournalScreen.Hide(); selectProfileScreen.Show(); });


        selectProfileScreen.changeLanguageButton.OnChange.AddListener(delegate ()
        {
            switchLanguageWindow.Show();
        });

        selectProfileScreen.creditsScreen.OnChange.AddListener(delegate ()
        {
            selectProfileScreen.Hide();
            creditsScreen.Show();
        });

        creditsScreen.OnCancel.AddListener(delegate ()
        {
            creditsScreen.Hide();
            selectProfileScreen.Show();
        });


        activationScreen.OnConfirm.AddListener(delegate ()
        {
            activationScreen.Hide();
            selectProfileScreen.Show();
        });


        selectProfileScreen.OnCancel.AddListener(delegate ()
        {
            quitConfirmationWindow.Show();
        });

        quitConfirmationWindow.OnConfirm.AddListener(delegate ()
        {
            GameManager.OnApplicationQuit();
            Application.Quit();
        });

        if (ProductManager.IsActivated() || hideActivationScreen)
        {
            selectProfileScreen.Show();
        }
        else
        {
            activationScreen.Show();
        }


        hideActivationScreen = true; //used only after application start
    }

    protected void SelectPlayerAndStart()
    {
        GameManager.SetProfile(selectProfileScreen.GetSelectedProfile());
        SceneManager.LoadScene("GameListScene");
    }

    protected void ShowProfileWizardScreen()
    {
        // The wizard reads this field in Show, and null selects create mode. That happens for the
        // create thumb, whose empty value makes GetSelectedProfile return null.
        profileWizardScreen.wizardProfile = selectProfileScreen.GetSelectedProfile();
        selectProfileScreen.Hide();
        profileWizardScreen.Show();
    }

    protected void ShowProfileJournalScreen()
    {
        // Set before Show because Show builds the filters and the table from this profile.
        profileJournalScreen.profile = selectProfileScreen.GetSelectedProfile();
        selectProfileScreen.Hide();
        profileJournalScreen.Show();
    }
}
