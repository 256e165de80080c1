/*
 * Edits a profile's name, avatar, default difficulty, cursor and background. Show fills the form
 * from wizardProfile, or with defaults when it is null. Confirming writes the form into that
 * profile, first creating one from the repository in create mode. The avatar is picked in a
 * separate window whose confirmed choice replaces avatarName.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProfileWizardScreen : GUIWindowWidget
{
    public SelectAvatarWindow selectAvatarWindow;
    public Text titleText;
    public InputField profileNameInput;
    public Image avatarImage;
    public GUIButtonWidget avatarChangeButton;
    public GUITextOptionsWidget difficultyOptions;
    public GUITextOptionsWidget cursorOptions;
    public GUIToggleGroupWidget backgroundToogleGroup;

    public Profile wizardProfile;

    protected string avatarName = "Avatar1";

    void Start()
    {
        avatarChangeButton.OnChange.AddListener(ShowSelectAvatarWindow);
        selectAvatarWindow.OnConfirm.AddListener(OnSelectAvatarWindowClosed);
    }

    public override void Show()
    {
        base.Show();

        if (wizardProfile == null)
        {
            titleText.text = "#CreateProfile#";
            // Random.Range with ints excludes the upper bound, so this picks Avatar1 to Avatar11.
            avatarName = "Avatar" + Random.Range(1, 12);
            // With three profiles stored, the default name is "Profile 4".
            profileNameInput.text = "Profile " + (ProfileRepository.GetInstance().Count() + 1);
            difficultyOptions.SetValue(GameDifficultyDesc.DifficultyLevel.Medium.ToString(), true);
            cursorOptions.SetValue(ScreenCursor.CursorType.Crosshair.ToString(), true);
            backgroundToogleGroup.SetValue(string.Empty);
        }
        else
        {
            titleText.text = "#ProfileSettings#";
            avatarName = wizardProfile.GetAvatarName();
            profileNameInput.text = wizardProfile.GetName();
            difficultyOptions.SetValue(wizardProfile.GetDefaultDifficultyLevel(), true);
            cursorOptions.SetValue(wizardProfile.GetDefaultCursorType(), true);
            backgroundToogleGroup.SetValue(wizardProfile.GetDefaultBackgroundColor());
        }

        avatarImage.sprite = Profile.GetAvatarSprite(avatarName);
    }

    protected override void OnConfirmed()
    {
        if (wizardProfile == null)
        {
             // The new profile stays in wizardProfile after confirming; the controller overwrites
             // the field before each Show.
             wizardProfile = ProfileRepository.GetInstance().New();
        }

        wizardProfile.SetName(profileNameInput.text);
        wizardProfile.SetAvatarName(avatarName);
        wizardProfile.SetDefaultDifficultyLevel(difficultyOptions.GetSelectedValue());
        wizardProfile.SetDefaultCursorType(cursorOptions.GetSelectedValue());
        wizardProfile.SetDefaultBackgroundColor(backgroundToogleGroup.GetSelectedValue());
    }

    protected void ShowSelectAvatarWindow()
    {
        selectAvatarWindow.Show();
        selectAvatarWindow.avatarToggleGroup.SetValue(avatarName);
    }

    protected void OnSelectAvatarWindowClosed()
    {
        // Keeps the previous avatar when the toggle group has no selection.
        avatarName = selectAvatarWindow.avatarToggleGroup.GetSelectedValue() ?? avatarName;
        avatarImage.sprite = Profile.GetAvatarSprite(avatarName);
    }
}
