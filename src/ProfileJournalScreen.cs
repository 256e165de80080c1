/*
 * Lists one profile's game records as a table grouped by day, with one header per day that opens
 * the note wizard for that date. Show rebuilds the month, difficulty and game filter options and
 * then calls Reload. Reload clears the table and instantiates header and row copies from hidden
 * patterns, stacking them downward while a running height tracks their size. That height then sets
 * the content size and the scrollbar page count. Filter changes reload and scroll to the top,
 * while a saved note reloads without scrolling.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ProfileJournalScreen : GUIWindowWidget
{
    public Profile profile;

    public Text titleText;
    public ScrollRect scrollView;
    public GameObject tableContent;
    public ProfileJournalRecordHeader profileJournalRecordHeaderPattern;
    public ProfileJournalRecordRow profileJournalRecordRowPattern;
    public GameJournalNoteWizardWindow gameJournalNoteWizardWindow;

    public GUITextOptionsWidget filterDifficultyLevel;
    public GUITextOptionsWidget filterGame;
    public GUITextOptionsWidget filterMonth;

    /// <summary>
    /// Running y offset of the next table item; Reload resets it and AddHeader and AddRow grow it.
    /// </summary>
    private float height;

    void Start()
    {
        filterDifficultyLevel.OnChange.AddListener(() =>
        {
            Reload();
            ScrollToTop();
        });

        filterGame.OnChange.AddListener(() =>
        {
            Reload();
            ScrollToTop();
        });

        filterMonth.OnChange.AddListener(() =>
        {
            Reload();
            ScrollToTop();
        });

        gameJournalNoteWizardWindow.OnChange.AddListener(Reload);
    }

    public override void Show()
    {
        base.Show();

        filterMonth.options.Clear();
        
        foreach (string month in GameJournalRecordRepository.GetInstance().GetExistingMonths(profile)) {
            filterMonth.options.Add(new GUITextOptionValue(month, month));
        }

        // Reversed so index 0 is the last month returned by the repository. There is no All entry,
        // so Reload always restricts the table to one month.
        filterMonth.options.Reverse();
        filterMonth.SetIndex(0, false);


        filterDifficultyLevel.options.Clear();
        filterDifficultyLevel.options.Add(new GUITextOptionValue("#All#", string.Empty));

        foreach (GameDifficultyDesc.DifficultyLevel difficultyLevel in Enum.GetValues(typeof(GameDifficultyDesc.DifficultyLevel))) {
            // Each difficulty is shown as a #Name# tag, with the plain enum name as the value that
            // Reload compares against the record.
            filterDifficultyLevel.options.Add(new GUITextOptionValue( "#" + difficultyLevel.ToString() + "#", difficultyLevel.ToString()));
        }

        filterDifficultyLevel.SetIndex(0, false);


        filterGame.options.Clear();
        filterGame.options.Add(new GUITextOptionValue("#All#", string.Empty));
        
        foreach (Game game in GameRepository.GetInstance().FindAll()) {
            filterGame.options.Add(new GUITextOptionValue(game.GetTitle(), game.GetId()));
        }

        filterGame.SetIndex(0, false);

        filterGame.options.Sort(delegate (GUITextOptionValue a, GUITextOptionValue b)
        {
            return string.Compare(a.displayText, b.displayText);
        });

        titleText.text = profile.GetName();
        Reload();
    }

    public void Reload()
    {
        height = 0;
        profileJournalRecordHeaderPattern.gameObject.SetActive(false);
        profileJournalRecordRowPattern.gameObject.SetActive(false);

        string prevDay = string.Empty;

        ClearTable();

        var gameJournalRecords = GameJournalRecordRepository.GetInstance().FindAll();
        // Reversed before filtering, so records are visited in the opposite of the repository's
        // order.
        gameJournalRecords.Reverse();
        foreach (GameJournalRecord gameJournalRecord in gameJournalRecords)
        {
            if (gameJournalRecord.GetProfile() != profile)
                continue;

            // An empty filter value is the All entry and lets every record through.
            if (filterDifficultyLevel.GetSelectedValue() != string.Empty &&
                !filterDifficultyLevel.GetSelectedValue().Equals(gameJournalRecord.GetDifficultyLevel()))
                continue;

            if (filterGame.GetSelectedValue() != string.Empty &&
                !filterGame.GetSelectedValue().Equals(gameJournalRecord.GetGame().GetId()))
                continue;

            if (!filterMonth.GetSelectedValue().Equals(gameJournalRecord.GetMonth()))
                continue;

            // A header is added whenever the day changes: two records on one day followed by one
            // on the next give header, row, row, header, row.
            if (!prevDay.Equals(gameJournalRecord.GetTimestamp().ToString("yyyy-MM-dd")))
            {
                AddHeader(gameJournalRecord.GetTimestamp());
                prevDay = gameJournalRecord.GetTimestamp().ToString("yyyy-MM-dd");
            }

            AddRow(gameJournalRecord);
        }

        scrollView.content.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, height);
        // Pages are the content height over the view height less 50: 900 over a 500-high view
        // gives 900/450 = 2 pages, and 901 rounds up to 3.
        scrollView.verticalScrollbar.GetComponent<ScrollbarAdvanced>().pages = Mathf.CeilToInt(height / (scrollView.GetComponent<RectTransform>().sizeDelta.y - 50f));
    }

    protected void ScrollToTop()
    {
        scrollView.verticalScrollbar.GetComponent<ScrollbarAdvanced>().ImmediatelyScrollToValue(0);
    }

    protected void AddHeader(DateTime date)
    {
        GameJournalNote gameJournalNote = GameJournalNoteRepository.GetInstance().FindByDate(profile, date);

        var obj = Instantiate(profileJournalRecordHeaderPattern.gameObject, tableContent.transform);
        obj.GetComponent<ProfileJournalRecordHeader>().SetDate(date);
        obj.GetComponent<ProfileJournalRecordHeader>().SetGameJournalNote(gameJournalNote);
        obj.GetComponent<RectTransform>().anchoredPosition = new Vector2(-20f, -height);

        var journalNoteButton = obj.GetComponent<ProfileJournalRecordHeader>().journalNoteButton;

        // The closure keeps the note found when the header was built. A saved change fires
        // OnChange, and Reload then rebuilds the headers with fresh lookups.
        journalNoteButton.OnChange.AddListener(delegate ()
        {
            gameJournalNoteWizardWindow.SetWizardData(date, profile, gameJournalNote);
            gameJournalNoteWizardWindow.Show();
        });
        
        obj.SetActive(true);

        // Headers advance by their own height, while rows advance by a fixed 83.
        height += obj.GetComponent<RectTransform>().sizeDelta.y;
    }

    protected void AddRow(GameJournalRecord gameJournalRecord)
    {
        float recordHeight = 83f; 

        var obj = Instantiate(profileJournalRecordRowPattern.gameObject, tableContent.transform);
        obj.GetComponent<ProfileJournalRecordRow>().SetGameJournalRecord(gameJournalRecord);
        obj.GetComponent<RectTransform>().anchoredPosition = new Vector2(-20f, -height);
        obj.SetActive(true);

        height += recordHeight;
    }

    protected void ClearTable()
    {
        while (tableContent.transform.childCount > 0)
        {
            // DestroyImmediate removes the child at once, so childCount drops. Destroy is deferred
            // to the end of the frame, and this loop would not end.
            DestroyImmediate(tableContent.transform.GetChild(0).gameObject);
        }
    }
    
}
