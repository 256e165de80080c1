/*
 * Drives the journal, day notes, language choice, credits, pause, in-game settings, difficulty
 * mapping and scrollbar paging through scenes assembled by Kit. Record adds a journal record for a
 * profile and game, with an optional fixed timestamp. OpenJournal reopens the profile list and
 * opens one profile's journal. Table flattens the journal table into strings, so a whole listing,
 * including its order and headers, is checked in one comparison. Game scenes are built with chosen
 * difficulty levels, run for a set number of frames, and read back through the controller, the HUD
 * and the profile's stored preferences.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Level = GameDifficultyDesc.DifficultyLevel;

public class ScreenTests
{
    static GameJournalRecord Record(Profile profile, string game, string level, int seconds, int score, DateTime? at = null)
    {
        GameJournalRecord record = GameJournalRecordRepository.GetInstance().New();
        record.SetProfile(profile);
        record.SetGame(GameRepository.GetInstance().FindById(game));
        record.SetDifficultyLevel(level);
        record.SetDuration(seconds);
        record.SetScore(score);
        // Without at, no timestamp is set here. The journal test lists such records under today's
        // date.
        if (at.HasValue)
            record.SetTimestamp(at.Value);
        return record;
    }

    /// <summary>The profile list scene (as after start-up) with the profile's journal opened.</summary>
    static Menu OpenJournal(Profile profile)
    {
        EngineHost.Clear();
        Menu m = Kit.OpenProfileList();
        Kit.Press(m.select.profileToggleGroup.toggles.First(t => t.value == profile.GetId()));
        // Checks that the journal button is enabled for the chosen profile before pressing it, so
        // a failure points at the selection rather than the journal.
        Assert.True(m.select.viewProfileJournalButton.enabled);
        Kit.Press(m.select.viewProfileJournalButton);
        Assert.True(m.journal.gameObject.activeSelf);
        return m;
    }

    static string[] Table(Menu m)
    {
        Transform table = m.journal.tableContent.transform;
        return Enumerable.Range(0, table.childCount).Select(i =>
        {
            ProfileJournalRecordRow r = table.GetChild(i).GetComponent<ProfileJournalRecordRow>();
            // Rows become six pipe-joined columns: time, title, level, duration, score and points
            // per minute. Any child without a row component is read as a day header and yields its
            // date.
            return r ? string.Join("|", r.timeText.text, r.gameTitleText.text, r.difficultyLevelText.text, r.durationText.text, r.scoreText.text, r.pointsPerMinuteText.text)
                : table.GetChild(i).GetComponent<ProfileJournalRecordHeader>().dateText.text;
        }).ToArray();
    }

    [Fact]
    public void Journal_RecordsQuitPlaysAndListsThemByMonthWithFilters()
    {
        Kit.StartUp();
        Profile anna = Kit.NewProfile("Anna");
        // The stored default is Hard while the game offers Easy and Hard. The recorded play must
        // therefore use Hard.
        anna.SetDefaultDifficultyLevel("Hard");
        Record(anna, "Suns", "Medium", 90, 3, new DateTime(2020, 3, 14, 9, 30, 0));
        Record(anna, "Suns", "Easy", 30, 1, new DateTime(2020, 3, 15, 11, 5, 0));
        // Ben's record is dated today and uses Balloons. The later Balloons filter must still
        // leave it out because it belongs to another profile.
        Record(Kit.NewProfile("Ben"), "Balloons", "Hard", 60, 5);
        GameManager.SetProfile(anna);

        GameScene g = Kit.Game<BalloonsGameController, BalloonsGameDifficultyDesc>(Level.Easy, Level.Hard);
        BalloonGameObject balloon = Kit.Finite<BalloonGameObject>(g, "Balloon");
        Kit.Run(g.root);
        Kit.Look(balloon.gameObject, 0.7f);
        Kit.Frames(600);
        Kit.Press(g.hud.pauseButton);
        Kit.Press(g.pause.confirmButton);
        Assert.Equal("GameListScene", EngineHost.RequestedScene);
        GameJournalRecord play = GameJournalRecordRepository.GetInstance().FindAll().Last();
        Assert.Same(anna, play.GetProfile());
        Assert.Equal("Balloons", play.GetGame().GetId());
        Assert.Equal("Hard", play.GetDifficultyLevel());
        // 0.8 s look, 60 s, pause press 1.5 s, quit dwell 1.1 s
        Assert.Equal(63, play.GetDuration());
        // Looking at the balloon scored its single point.
        Assert.Equal(1, play.GetScore());
        GameJournalRecord suns = Record(anna, "Suns", "Easy", 125, 10);

        Menu m = OpenJournal(anna);
        ProfileJournalScreen j = m.journal;
        Assert.Equal("Anna", j.titleText.text);
        // Month options run newest first: the current month, then March 2020 from the dated
        // records.
        Assert.Equal(new[] { DateTime.Now.ToString("MM/yyyy"), "03/2020" }, j.filterMonth.options.Select(o => o.value));
        string today = DateTime.Now.ToString("yyyy-MM-dd");
        // Worked values: 125 s shows as 2' 05", and 10 points over 125/60 minutes gives 4.8 per
        // minute. For the play, 63 s shows as 1' 03", and 1 point over 1.05 minutes gives 0.95,
        // shown as 1.0.
        string sunsRow = suns.GetTimestamp().ToString("HH:mm") + "|#SunsTitle#|#Easy#|2' 05\"|10|4.8";
        string playRow = play.GetTimestamp().ToString("HH:mm") + "|#BalloonsTitle#|#Hard#|1' 03\"|1|1.0";
        // Within today, the Suns record added last is listed above the earlier Balloons play.
        Assert.Equal(new[] { today, sunsRow, playRow }, Table(m));

        Kit.Press(j.filterMonth.nextButton);
        string easyRow = "11:05|#SunsTitle#|#Easy#|0' 30\"|1|2.0", mediumRow = "09:30|#SunsTitle#|#Medium#|1' 30\"|3|2.0";
        // The next button steps to the older month. Days are listed newest first, and 30 s for 1
        // point and 90 s for 3 points both give 2.0 per minute.
        Assert.Equal(new[] { "2020-03-15", easyRow, "2020-03-14", mediumRow }, Table(m));
        j.filterDifficultyLevel.SetValue("Medium");
        Assert.Equal(new[] { "2020-03-14", mediumRow }, Table(m));
        // An empty difficulty value removes that filter before the month and game filters are
        // changed.
        j.filterDifficultyLevel.SetValue("");
        j.filterMonth.SetIndex(0);
        j.filterGame.SetValue("Balloons");
        Assert.Equal(new[] { today, playRow }, Table(m));

        // Cancel goes back to the selection, also where the journal does not hide by itself.
        j.autoHide = false;
        Kit.Press(j.cancelButton);
        Assert.False(j.gameObject.activeSelf);
        Assert.True(m.select.gameObject.activeSelf);
    }

    [Fact]
    public void JournalNote_CreatedViewedEditedAndRemovedFromDayHeader()
    {
        Kit.StartUp();
        Profile anna = Kit.NewProfile("Anna");
        Record(anna, "Suns", "Easy", 60, 4);
        Menu m = OpenJournal(anna);
        GameJournalNoteWizardWindow note = m.journal.gameJournalNoteWizardWindow;
        Func<ProfileJournalRecordHeader> header = () => m.journal.tableContent.transform.GetChild(0).GetComponent<ProfileJournalRecordHeader>();
        Assert.False(header().noteIcon.gameObject.activeSelf);

        Kit.Press(header().journalNoteButton);
        // Confirming an empty new note stores nothing.
        Kit.Press(note.confirmButton);
        Assert.Equal(0, GameJournalNoteRepository.GetInstance().Count());

        Kit.Press(header().journalNoteButton);
        // The header joins the day and the profile name. A new note opens editable, with no edit
        // button.
        Assert.Equal(DateTime.Now.ToString("yyyy-MM-dd") + " | Anna", note.headerText.text);
        Assert.False(note.noteInput.readOnly);
        Assert.False(note.editButton.gameObject.activeSelf);
        // Surrounding spaces are trimmed before the note is stored.
        note.noteInput.text = "  Calm day ";
        Kit.Press(note.confirmButton);
        Assert.Equal("Calm day", GameJournalNoteRepository.GetInstance().FindByDate(anna, DateTime.Now).GetContent());
        Assert.True(header().noteIcon.gameObject.activeSelf);

        // Reopening a day that has a note shows it read-only on a yellow input. The edit button
        // must be pressed before the text can change.
        Kit.Press(header().journalNoteButton);
        Assert.Equal("Calm day", note.noteInput.text);
        Assert.True(note.noteInput.readOnly);
        Assert.Equal(Color.yellow, note.noteInput.GetComponent<Image>().color);
        Kit.Press(note.editButton);
        Assert.False(note.noteInput.readOnly);
        Assert.False(note.editButton.gameObject.activeSelf);
        note.noteInput.text = "Tired";
        Kit.Press(note.confirmButton);
        // Editing replaces the content of the same note; only one note exists afterwards.
        Assert.Equal("Tired", GameJournalNoteRepository.GetInstance().FindAll().Single().GetContent());

        Kit.Press(header().journalNoteButton);
        Kit.Press(note.editButton);
        // Saving empty text deletes the existing note and hides the day's note icon.
        note.noteInput.text = "";
        Kit.Press(note.confirmButton);
        Assert.Equal(0, GameJournalNoteRepository.GetInstance().Count());
        Assert.False(header().noteIcon.gameObject.activeSelf);
    }

    [Fact]
    public void Language_ConfirmingGermanMakesItCurrentAndTranslatesTexts()
    {
        Kit.StartUp();
        Menu m = Kit.OpenProfileList();
        Text guest = m.select.profileToggleGroup.toggles[0].transform.parent.GetComponent<ProfileThumb>().profileName;
        Assert.Equal("Guest", guest.text);

        Kit.Press(m.select.changeLanguageButton);
        GUIToggleGroupWidget group = m.language.languageToggleGroup;
        // Languages appear as English then German, each labelled in its own language, with English
        // preselected.
        Assert.Equal(new[] { "en", "de" }, group.toggles.Select(t => t.value));
        Assert.Equal(new[] { "English", "Deutsch" }, group.toggles.Select(t => t.GetComponentInChildren<Text>().text));
        Assert.Equal("en", group.GetSelectedValue());
        group.toggles[1].transform.position += new Vector3(0, 5, 0);
        Kit.Press(group.toggles[1]);
        Kit.Press(m.language.confirmButton);

        Assert.Equal("de", GameManager.GetLanguage().GetId());
        Assert.Equal("de", LanguageManager.Instance.CurrentlyLoadedCulture.languageCode);
        // The guest label is checked one frame after confirming, when it reads "Gast".
        Kit.Frames(1);
        Assert.Equal("Gast", guest.text);
    }

    [Fact]
    public void Credits_ShowDeviceVersionDemoAndScrollUntilMovedByHand()
    {
        Kit.StartUp();
        Menu m = Kit.OpenProfileList();
        Kit.Press(m.select.creditsScreen);
        Assert.Equal("UDID: " + ProductManager.GetDeviceUUID(), m.credits.deviceUUIDText.text);
        Assert.Equal("Version: 1.1.0", m.credits.versionText.text);
        Assert.Equal("Demo version", m.credits.activationIDText.text);

        Scrollbar bar = m.credits.scrollbarAutoscroll.scrollBar;
        Assert.Equal(0f, bar.value);
        // Eight frames pass before sampling, then ten more frames move the bar by about 0.1.
        Kit.Frames(8);
        float started = bar.value;
        Kit.Frames(10);
        Assert.InRange(bar.value - started, 0.09f, 0.11f);
        // Once the value is set by hand, autoscroll stops and the bar stays at 0.5.
        bar.value = 0.5f;
        Kit.Frames(10);
        Assert.Equal(0.5f, bar.value);
    }

    [Fact]
    public void PauseScreen_PausesResumesAndNavigatesStages()
    {
        Kit.StartUp();
        GameManager.SetProfile(Kit.NewProfile("Anna"));
        GameScene g = Kit.Game<TorchesGameController, TorchesGameDifficultyDesc>();
        GameStage[] stages = Enumerable.Range(0, 3).Select(i => Kit.Add<GameStage>(g.root, "Stage" + i)).ToArray();
        Kit.Set(g.controller, "stages", stages.ToList());
        StagedGameController c = (StagedGameController)g.controller;
        Kit.Run(g.root);
        // Only the first stage is active when the game starts.
        Assert.Equal(new[] { true, false, false }, stages.Select(s => s.gameObject.activeSelf));

        Kit.Press(g.hud.pauseButton);
        Assert.True(c.IsPaused());
        Assert.True(g.pause.gameObject.activeSelf);
        Assert.False(g.hud.gameObject.activeSelf);
        Assert.Equal("Anna", g.pause.profileThumb.profileName.text);
        // Previous from the first stage wraps to the last. Changing stage also hides the pause
        // window.
        Kit.Press(g.pause.previousStageButton);
        Assert.Same(stages[2], c.GetStage());
        Assert.Equal(new[] { false, false, true }, stages.Select(s => s.gameObject.activeSelf));
        Assert.False(g.pause.windowGameObject.activeSelf);
        Kit.Press(g.pause.resumeButton);
        Assert.False(c.IsPaused());
        Assert.False(g.pause.gameObject.activeSelf);
        Assert.True(g.hud.gameObject.activeSelf);

        Kit.Press(g.hud.pauseButton);
        // A fresh pause shows no resume button. Here it is pressed only after a stage change, and
        // next from the last stage wraps to the first.
        Assert.False(g.pause.resumeButton.gameObject.activeSelf);
        Kit.Press(g.pause.nextStageButton);
        Assert.Same(stages[0], c.GetStage());
        Kit.Press(g.pause.resumeButton);
        Assert.False(c.IsPaused());
        Kit.Press(g.hud.pauseButton);
        // Cancel on the pause screen also resumes play and shows the HUD again.
        Kit.Press(g.pause.cancelButton);
        Assert.False(c.IsPaused());
        Assert.True(g.hud.gameObject.activeSelf);
    }

    [Fact]
    public void Settings_StoreVolumesDifficultyCursorAndBackground()
    {
        Kit.StartUp();
        Profile anna = Kit.NewProfile("Anna");
        GameManager.SetProfile(anna);
        GameScene g = Kit.Game<BalloonsGameController, BalloonsGameDifficultyDesc>(Level.Easy, Level.Hard);
        BalloonGameObject balloon = Kit.Finite<BalloonGameObject>(g, "Balloon");
        Kit.Run(g.root);
        Kit.Look(balloon.gameObject, 0.7f);
        Assert.Equal(1, g.controller.GetScore());
        Kit.Press(g.hud.pauseButton);
        Kit.Press(g.pause.settingsButton);
        GameGUISettingsScreen s = g.settings;
        Assert.True(s.gameObject.activeSelf);
        // Sound starts at option 3 and music at option 2. The profile's Easy comes from the game's
        // first level, and the cursor starts as Crosshair.
        Assert.Equal(3, s.soundOptions.GetIndex());
        Assert.Equal(2, s.musicOptions.GetIndex());
        Assert.Equal("Easy", s.difficultyOptions.GetSelectedValue());
        Assert.Equal("Crosshair", s.cursorOptions.GetSelectedValue());

        Kit.Press(s.soundOptions.nextButton);
        Kit.Press(s.musicOptions.prevButton);
        // The sound step is applied at once: the profile holds 0.8, and the pause button's sound
        // plays at that volume.
        Assert.Equal(0.8f, anna.GetSoundVolume());
        AudioSource pauseSound = Kit.Get<Dictionary<GameObject, AudioSource>>(SoundController.GetInstance(), "audioSources")[g.hud.pauseButton.gameObject];
        Assert.Equal(("sfxGUI", true, 0.8f), (pauseSound.clip.name, pauseSound.isPlaying, pauseSound.volume));
        Assert.Equal(0.2f, anna.GetMusicVolume());
        Kit.Press(s.difficultyOptions.nextButton);
        Assert.Equal("Hard", g.controller.GetDifficulty().GetId());
        // Changing difficulty restarts scoring: the controller score and the HUD text both go from
        // 1 to 0.
        Assert.Equal(0, g.controller.GetScore());
        Assert.Equal("0", g.hud.scoreText.text);
        Assert.Equal("Hard", anna.GetGamePreferences().GetDifficultyLevel());
        Kit.Press(s.cursorOptions.prevButton);
        Assert.Equal("Circle", anna.GetGamePreferences().GetCursorType());
        Assert.True(g.gui.screenCursor.transform.Find("Circle").gameObject.activeSelf);
        Assert.False(g.gui.screenCursor.transform.Find("Crosshair").gameObject.activeSelf);
        Kit.Press(s.backgroundToogleGroup.toggles[1]);
        Assert.Equal("#336699", anna.GetGamePreferences().GetBackgroundColor());
        // A background colour hides the background object and sets the camera colour to the hex
        // value's components over 255.
        Assert.False(g.gui.backgroundObject.gameObject.activeSelf);
        Assert.Equal(new Color(0x33 / 255f, 0x66 / 255f, 0x99 / 255f, 1f), Camera.main.backgroundColor);

        Kit.Press(s.confirmButton);
        Assert.False(s.gameObject.activeSelf);
        Assert.False(g.controller.IsPaused());
    }

    [Fact]
    public void DifficultyController_MapsStoredLevelToNearestAvailable()
    {
        Kit.StartUp();
        GameManager.SetGame(GameRepository.GetInstance().FindById("Suns"));
        Func<string, Level[], string> map = (stored, levels) =>
        {
            GameObject go = Kit.Go("Difficulty");
            foreach (Level level in levels)
                Kit.Set(go.AddComponent<GameDifficultyDesc>(), "difficultyLevel", level);
            GameManager.GetProfile().GetGamePreferences().SetDifficultyLevel(stored);
            return go.AddComponent<GameDifficultyController>().GetDifficulty().GetId();
        };
        // A level that is offered is kept (SuperEasy). Otherwise a nearby offered level is chosen:
        // SuperEasy gives Easy, SuperHard gives Hard, Hard gives Medium when Medium and SuperHard
        // are offered, and Medium gives Hard when Easy and Hard are offered.
        Assert.Equal("Easy", map("SuperEasy", new[] { Level.Hard, Level.Easy }));
        Assert.Equal("SuperEasy", map("SuperEasy", new[] { Level.Medium, Level.SuperEasy }));
        Assert.Equal("Hard", map("SuperHard", new[] { Level.Easy, Level.Hard }));
        Assert.Equal("Medium", map("Hard", new[] { Level.Easy, Level.Medium, Level.SuperHard }));
        Assert.Equal("Hard", map("Medium", new[] { Level.Hard, Level.Easy }));
    }

    [Fact]
    public void ScrollbarAdvanced_OnePageStaysAtStart()
    {
        Kit.StartUp();
        GameObject root = Kit.Scene();
        ScrollbarAdvanced paging = Kit.Scroll(root, false).verticalScrollbar.GetComponent<ScrollbarAdvanced>();
        paging.pages = 1;
        Kit.Run(root);
        paging.ImmediatelyScrollToPage(0);
        paging.ScrollToNextPage();
        Kit.Frames(11);
        // With a single page, asking for the next page leaves the vertical bar at 1, the current
        // page at 0, and the previous button disabled.
        Assert.Equal(1f, paging.scrollBar.value);
        Assert.Equal(0, paging.GetCurrentPage());
        Assert.False(paging.prevPageButton.enabled);
    }
}
