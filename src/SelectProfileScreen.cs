/*
 * Shows profiles as toggle thumbs laid out four per horizontal page, followed by a reused thumb
 * for creating a profile. Reload rebuilds the thumbs from the repository and clears the selection.
 * Every selection change goes through OnSelectionChanged, which shows the create button for the
 * create thumb and the select, edit, remove and journal buttons for a profile. Removing a profile
 * asks for confirmation and then reloads.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SelectProfileScreen : GUIWindowWidget
{
    private const int THUMBS_PER_PAGE = 4;

    public RemoveProfileConfirmationWindow removeProfileConfirmationWindow;
    public ScrollRect scrollView;
    public GameObject profileThumbPattern;
    public GameObject createProfileThumb;
    public GUIToggleGroupWidget profileToggleGroup;
    public GUIButtonWidget changeLanguageButton;
    public GUIButtonWidget selectProfileButton;
    public GUIButtonWidget updateProfileButton;
    public GUIButtonWidget viewProfileJournalButton;
    public GUIButtonWidget removeProfileButton;
    public GUIButtonWidget createProfileButton;
    public GUIButtonWidget creditsScreen;

    /// <summary>
    /// Thumbs in display order; after Reload the create thumb is the last entry.
    /// </summary>
    protected List<GameObject> thumbsList = new List<GameObject>();

    void Start()
    {
        Reload();

        removeProfileButton.OnChange.AddListener(delegate ()
        {
            removeProfileConfirmationWindow.headerText.text = GetSelectedProfile().GetName();
            removeProfileConfirmationWindow.Show();
        });

        removeProfileConfirmationWindow.OnConfirm.AddListener(delegate ()
        {
            ProfileRepository.GetInstance().Remove(GetSelectedProfile());
            Reload();
        });

        if (GameManager.IsProfileSelected())
        {
            profileToggleGroup.SetValue(GameManager.GetProfile().GetId());
            // Scrolls to the page holding the current profile: toggle index 6 lies on page 6/4 =
            // 1.
            scrollView.horizontalScrollbar.GetComponent<ScrollbarAdvanced>().ImmediatelyScrollToPage(profileToggleGroup.GetIndex()/THUMBS_PER_PAGE);
        }

        scrollView.horizontalScrollbar.GetComponent<ScrollbarAdvanced>().nextPageButton.OnChange.AddListener(delegate ()
        {
            // Turning a page clears the selection, so the action buttons hide until a thumb is
            // chosen again.
            profileToggleGroup.SetValue(null);
            OnSelectionChanged();
        });

        scrollView.horizontalScrollbar.GetComponent<ScrollbarAdvanced>().prevPageButton.OnChange.AddListener(delegate ()
        {
            profileToggleGroup.SetValue(null);
            OnSelectionChanged();
        });

        profileToggleGroup.OnChange.AddListener(OnSelectionChanged);

        OnSelectionChanged();
    }

    public override void Show()
    {
        base.Show();

        OnSelectionChanged();
    }

    public void Reload()
    {
        //remove all except createProfileThumb
        foreach (GameObject thumb in thumbsList)
        {
            // The create thumb is reused rather than destroyed, and it is appended again below.
            if (thumb != createProfileThumb)
                DestroyImmediate(thumb);
        }

        thumbsList.Clear();
        // Toggles are cleared along with the list, since AddThumb registers each thumb's toggle
        // again.
        profileToggleGroup.toggles.Clear();

        foreach (Profile profile in ProfileRepository.GetInstance().FindAll())
        {
            var profileThumbObject = CreateProfileThumb(profile);
            AddThumb(profileThumbObject);
        }

        AddThumb(createProfileThumb);

        profileThumbPattern.SetActive(false);
        profileToggleGroup.SetValue(null);
        OnSelectionChanged();
    }

    public Profile GetSelectedProfile()
    {
        // A null value means nothing is selected, and an empty one is what OnSelectionChanged
        // treats as the create thumb; both yield no profile.
        if (profileToggleGroup.GetSelectedValue() == null) return null;
        if (profileToggleGroup.GetSelectedValue().Equals(string.Empty)) return null;
        return ProfileRepository.GetInstance().FindById(profileToggleGroup.GetSelectedValue());
    }

    protected GameObject CreateProfileThumb(Profile profile)
    {
        GameObject obj = Instantiate(profileThumbPattern, scrollView.content);
        obj.GetComponent<ProfileThumb>().SetProfile(profile);
        return obj;
    }

    protected void AddThumb(GameObject thumbObject)
    {
        thumbObject.SetActive(true);

        thumbsList.Add(thumbObject);

        float width = scrollView.viewport.rect.width;

        // Pages needed for the current count: 5 thumbs give 1 + 4/4 = 2 pages, and the content is
        // made two viewport widths wide.
        int pages = 1 + (thumbsList.Count - 1) / THUMBS_PER_PAGE;

        scrollView.horizontalScrollbar.GetComponent<ScrollbarAdvanced>().pages = pages;
        scrollView.content.GetComponent<RectTransform>().sizeDelta = new Vector2(width * pages, 0);

        int thumbPageIndex = (thumbsList.Count - 1) / THUMBS_PER_PAGE;
        int thumbIndex = (thumbsList.Count - 1) % THUMBS_PER_PAGE;

        // x is the page offset plus 130, plus 350 per slot. The fifth thumb is page 1, slot 0;
        // with a 1600-wide viewport it sits at 1600 + 130 = 1730.
        thumbObject.GetComponent<RectTransform>().anchoredPosition = new Vector3(
                                                                                thumbPageIndex * width + 130 + thumbIndex * 350,
                                                                                40, 
                                                                                0);

        profileToggleGroup.AddToggle(thumbObject.GetComponent<ProfileThumb>().profileToggle);
    }

    private void OnSelectionChanged()
    {
        bool isSelectionPresent = profileToggleGroup.GetSelectedValue() != null;
        // A null value leaves both flags false, so every action button is hidden.
        bool isCreateThumbSelected = profileToggleGroup.GetSelectedValue() ==  string.Empty;

        selectProfileButton.gameObject.SetActive(isSelectionPresent && !isCreateThumbSelected);
        updateProfileButton.gameObject.SetActive(isSelectionPresent && !isCreateThumbSelected);
        removeProfileButton.gameObject.SetActive(isSelectionPresent && !isCreateThumbSelected);
        createProfileButton.gameObject.SetActive(isSelectionPresent && isCreateThumbSelected);
        viewProfileJournalButton.gameObject.SetActive(isSelectionPresent && !isCreateThumbSelected);

        // The && chain stops before GetSelectedProfile when nothing or the create thumb is
        // selected, cases where it returns null. Guest profiles keep these buttons visible but
        // disabled.
        updateProfileButton.enabled = isSelectionPresent && !isCreateThumbSelected && !GetSelectedProfile().IsGuest();
        removeProfileButton.enabled = isSelectionPresent && !isCreateThumbSelected && !GetSelectedProfile().IsGuest();
        // The journal button is also disabled when the profile has no journal records.
        viewProfileJournalButton.enabled = isSelectionPresent &&
                                           !isCreateThumbSelected &&
                                           !GetSelectedProfile().IsGuest() &&
                                           GameJournalRecordRepository.GetInstance().ExistsRecordForProfile(GetSelectedProfile());
    }
}
