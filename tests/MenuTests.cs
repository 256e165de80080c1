/*
 * Drives the menu scenes and the repositories beneath them end to end: start-up, profile
 * selection, the profile wizard, profile removal, quitting, the game list, game info, and the
 * storage layer. Each test begins with Kit.StartUp. Tests that check persistence keep the returned
 * home folder, write data out by calling GameManager.OnApplicationQuit or pressing quit, and start
 * again from that folder, so later lookups read stored data rather than objects still in memory.
 * The static helpers seed a profile's journal data (Note, History) and turn the UI back into plain
 * arrays (Thumb, Buttons, Panels), so assertions compare values instead of widgets.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Linq;
using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Wraps IsDirty in a public method so the round-trip test can check that preferences read from
    /// storage start clean and become dirty after a setter call.
    /// </summary>
    class PrefsProbe : GamePreferencesRepository
    {
        public bool Dirty(GamePreferences p) => IsDirty(p);
    }

    /// <summary>
    /// Looked up again on every access, so after a restart it returns the instance held by the
    /// reloaded repository.
    /// </summary>
    static Game Suns => GameRepository.GetInstance().FindById("Suns");

    /// <summary>
    /// Creates the note through the repository's New before filling it. Callers that drop the
    /// return value still find the note later through the repository.
    /// </summary>
    static GameJournalNote Note(Profile p, DateTime date, string content)
    {
        GameJournalNote n = GameJournalNoteRepository.GetInstance().New();
        n.SetProfile(p);
        n.SetDate(date);
        n.SetContent(content);
        return n;
    }

    /// <summary>
    /// Gives the profile one preferences entry, one note and one record, so Owned reports {1, 1, 1}
    /// for it. AddLastPlayedGame is the only step here that can account for the preferences entry.
    /// </summary>
    static void History(Profile p)
    {
        p.AddLastPlayedGame(Suns);
        GameJournalRecord r = GameJournalRecordRepository.GetInstance().New();
        r.SetProfile(p);
        r.SetGame(Suns);
        r.SetDifficultyLevel("Medium");
        r.SetDuration(90);
        r.SetScore(7);
        Note(p, DateTime.Today, "note of " + p.GetName());
    }

    /// <summary>Preferences, notes and records of the profile id, as stored.</summary>
    static int[] Owned(string id) => new[] {
        GamePreferencesRepository.GetInstance().FindByCriterion("profileId", id).Count,
        GameJournalNoteRepository.GetInstance().FindByCriterion("profileId", id).Count,
        GameJournalRecordRepository.GetInstance().FindByCriterion("profileId", id).Count };

    /// <summary>
    /// A null profile maps to the empty value, which belongs to the trailing create-profile toggle;
    /// profiles match by id.
    /// </summary>
    static GUIToggleWidget Thumb(Menu m, Profile p) =>
        m.select.profileToggleGroup.toggles.First(t => t.value == (p == null ? "" : p.GetId()));

    /// <summary>
    /// Flags come out in a fixed order: select, update, remove, journal, create.
    /// </summary>
    static bool[] Buttons(SelectProfileScreen s) =>
        new[] { s.selectProfileButton, s.updateProfileButton, s.removeProfileButton, s.viewProfileJournalButton, s.createProfileButton }
        .Select(b => b.gameObject.activeSelf).ToArray();

    /// <summary>
    /// Runs the whole scene root, not just the controller, and advances one frame before returning,
    /// so callers read the list after its first update.
    /// </summary>
    static GameListScreenGUIController GameList()
    {
        GameListScreenGUIController c = Kit.GameList();
        Kit.Run(c.transform.parent.gameObject);
        Kit.Frames(1);
        return c;
    }

    /// <summary>
    /// Passing false skips inactive children. Each panel becomes "title:thumb,thumb,...", which
    /// makes panel order and thumb order part of the comparison.
    /// </summary>
    static string[] Panels(GameListScreenGUIController c) =>
        c.scrollView.content.GetComponentsInChildren<CategoryPanel>(false)
        .Select(p => p.categoryTitle.text + ":" + string.Join(",", p.GetComponentsInChildren<GameThumb>(false).Select(t => t.gameTitle.text)))
        .ToArray();

    [Fact]
    public void StartUp_CreatesDatabaseGuestLanguageAndGames()
    {
        Kit.StartUp();
        Assert.False(ProductManager.IsActivated());
        string db = Path.Combine(GameManager.GetApplicationDataPath(), "repository.db3");
        Assert.True(File.Exists(db));
        List<string> tables = new List<string>();
        // The SQLite connection type is loaded by name and built through Activator. Ordering by
        // name makes the table list comparable as a fixed array.
        Type sqlite = Type.GetType("Mono.Data.Sqlite.SqliteConnection, Mono.Data.Sqlite");
        using (DbConnection connection = (DbConnection)Activator.CreateInstance(sqlite, "URI=file:" + db))
        {
            connection.Open();
            using (DbCommand command = connection.CreateCommand())
            {
                command.CommandText = "SELECT name FROM sqlite_master WHERE type = 'table' ORDER BY name";
                using (DbDataReader reader = command.ExecuteReader())
                    while (reader.Read())
                        tables.Add(reader.GetString(0));
            }
        }
        Assert.Equal(new[] { "game_journal_note", "game_journal_record", "game_preferences", "profile" }, tables);
        Assert.True(GameManager.GetProfile().IsGuest());
        Assert.Single(ProfileRepository.GetInstance().FindAll());
        Assert.Equal(LanguageManager.Instance.CurrentlyLoadedCulture.languageCode, GameManager.GetLanguage().GetId());
        List<GameCategory> categories = GameCategoryRepository.GetInstance().FindAll();
        // Five categories hold 5 + 5 + 4 + 4 + 3 = 21 game slots.
        Assert.Equal(new[] { 5, 5, 4, 4, 3 }, categories.Select(c => c.GetGames().Count));
        // Twenty-one distinct non-null games across those 21 slots means no slot is empty and no
        // game sits in two categories. This also matches the repository total.
        Assert.Equal(21, categories.SelectMany(c => c.GetGames()).Where(g => g != null).Distinct().Count());
        Assert.Equal(21, GameRepository.GetInstance().Count());
    }

    [Fact]
    public void ProfileSelection_PagesThumbsAndSelectsProfile()
    {
        Kit.StartUp();
        Profile[] ps = new[] { "A", "B", "C", "D" }.Select(Kit.NewProfile).ToArray();
        Menu m = Kit.OpenProfileList();
        List<GUIToggleWidget> toggles = m.select.profileToggleGroup.toggles;
        // Guest has id "0" and the four new profiles get "1" to "4". The empty value is the
        // create-profile slot that always comes last.
        Assert.Equal(new[] { "0", "1", "2", "3", "4", "" }, toggles.Select(t => t.value));
        Assert.Equal(new[] { "Guest", "A", "B", "C", "D" }, toggles.Take(5).Select(t => t.transform.parent.GetComponent<ProfileThumb>().profileName.text));
        // Six thumbs are expected to span two scrollbar pages.
        Assert.Equal(2, m.select.scrollView.horizontalScrollbar.GetComponent<ScrollbarAdvanced>().pages);
        Assert.Equal(1400 + 130, toggles[4].transform.parent.GetComponent<RectTransform>().anchoredPosition.x);

        Kit.Press(Thumb(m, ps[1]));
        // A real profile shows the select, update, remove and journal buttons and hides create.
        // The empty slot, pressed next, shows the reverse set.
        Assert.Equal(new[] { true, true, true, true, false }, Buttons(m.select));
        Kit.Press(Thumb(m, null));
        Assert.Equal(new[] { false, false, false, false, true }, Buttons(m.select));
        Kit.Press(Thumb(m, ps[1]));
        Kit.Press(m.select.confirmButton);
        Assert.Same(ps[1], GameManager.GetProfile());
        Assert.Equal("GameListScene", EngineHost.RequestedScene);
    }

    [Fact]
    public void ProfileWizard_CreatesAndEditsProfiles()
    {
        Kit.StartUp();
        ProfileRepository repo = ProfileRepository.GetInstance();
        Menu m = Kit.OpenProfileList();
        ProfileWizardScreen w = m.wizard;
        Kit.Press(Thumb(m, null));
        Kit.Press(m.select.createProfileButton);
        Assert.True(w.gameObject.activeSelf);
        Assert.Equal("#CreateProfile#", w.titleText.text);
        // Cancelling the wizard adds nothing: the repository still holds only the guest, and the
        // list shows the guest plus the create slot.
        Kit.Press(w.cancelButton);
        Assert.Equal(1, repo.Count());
        Assert.Equal(2, m.select.profileToggleGroup.toggles.Count);
        Assert.True(m.select.gameObject.activeSelf);

        Kit.Press(m.select.createProfileButton);
        Kit.Press(w.confirmButton);
        Profile p = repo.FindAll()[1];
        // The first profile created after the guest is named "Profile 2". Its avatar is only
        // constrained to Avatar1 to Avatar11 by the pattern.
        Assert.Equal("Profile 2", p.GetName());
        Assert.Matches("^Avatar([1-9]|1[01])$", p.GetAvatarName());
        Assert.Equal(new[] { "Medium", "Crosshair", "" },
            new[] { p.GetDefaultDifficultyLevel(), p.GetDefaultCursorType(), p.GetDefaultBackgroundColor() });
        Assert.Equal(new[] { "0", p.GetId(), "" }, m.select.profileToggleGroup.toggles.Select(t => t.value));

        Kit.Press(Thumb(m, p));
        Kit.Press(m.select.updateProfileButton);
        Assert.Equal("#ProfileSettings#", w.titleText.text);
        Assert.Equal("Profile 2", w.profileNameInput.text);
        w.profileNameInput.text = "Ann";
        // Worked edits: avatar toggle index 2 gives Avatar3, next difficulty moves Medium to Hard,
        // previous cursor moves Crosshair to Circle, and background toggle index 1 gives #336699.
        Kit.Press(w.avatarChangeButton);
        Kit.Press(w.selectAvatarWindow.avatarToggleGroup.toggles[2]);
        Kit.Press(w.selectAvatarWindow.confirmButton);
        Kit.Press(w.difficultyOptions.nextButton);
        Kit.Press(w.cursorOptions.prevButton);
        Kit.Press(w.backgroundToogleGroup.toggles[1]);
        Kit.Press(w.confirmButton);
        Assert.Equal(new[] { "Ann", "Avatar3", "Hard", "Circle", "#336699" },
            new[] { p.GetName(), p.GetAvatarName(), p.GetDefaultDifficultyLevel(), p.GetDefaultCursorType(), p.GetDefaultBackgroundColor() });
        // Confirming an edit updates the existing profile in place; the count stays at guest plus
        // one.
        Assert.Equal(2, repo.Count());
        Assert.Equal("Ann", Thumb(m, p).transform.parent.GetComponent<ProfileThumb>().profileName.text);
    }

    [Fact]
    public void RemoveProfile_ConfirmsByNameAndRemovesItsData()
    {
        string home = Kit.StartUp();
        Profile bob = Kit.NewProfile("Bob"), cy = Kit.NewProfile("Cy");
        History(bob);
        History(cy);
        // Persisting and restarting before the removal means the removal is tested against data
        // loaded from storage.
        GameManager.OnApplicationQuit();
        Kit.StartUp(home);
        Menu m = Kit.OpenProfileList();
        // Bob is looked up again by id because the bob object created before the restart is not
        // the instance the reloaded repository holds.
        Kit.Press(Thumb(m, ProfileRepository.GetInstance().FindById(bob.GetId())));
        Kit.Press(m.select.removeProfileButton);
        Assert.True(m.select.removeProfileConfirmationWindow.gameObject.activeSelf);
        Assert.Equal("Bob", m.select.removeProfileConfirmationWindow.headerText.text);
        Kit.Press(m.select.removeProfileConfirmationWindow.confirmButton);
        Assert.Equal(new[] { "0", cy.GetId(), "" }, m.select.profileToggleGroup.toggles.Select(t => t.value));
        GameManager.OnApplicationQuit();
        Kit.StartUp(home);
        Assert.Null(ProfileRepository.GetInstance().FindById(bob.GetId()));
        // Removing a profile also deletes its preferences, notes and records, while Cy's three
        // entries stay.
        Assert.Equal(new[] { 0, 0, 0 }, Owned(bob.GetId()));
        Assert.Equal(new[] { 1, 1, 1 }, Owned(cy.GetId()));
    }

    [Fact]
    public void Quit_FlushesEveryRepositoryAndQuits()
    {
        string home = Kit.StartUp();
        Profile p = Kit.NewProfile("Ann");
        History(p);
        Menu m = Kit.OpenProfileList();
        // Cancelling on the selection screen opens the quit window rather than leaving directly.
        Kit.Press(m.select.cancelButton);
        Assert.True(m.quit.gameObject.activeSelf);
        Kit.Press(m.quit.confirmButton);
        Assert.True(EngineHost.QuitCalled);
        // No OnApplicationQuit call comes before this restart, so the data found afterwards must
        // have been written by confirming quit.
        Kit.StartUp(home);
        Assert.Equal("Ann", ProfileRepository.GetInstance().FindById(p.GetId()).GetName());
        Assert.Equal(new[] { 1, 1, 1 }, Owned(p.GetId()));
        Assert.Equal(7, GameJournalRecordRepository.GetInstance().FindAll()[0].GetScore());
        Assert.Equal("note of Ann", GameJournalNoteRepository.GetInstance().FindAll()[0].GetContent());
    }

    [Fact]
    public void GameList_ShowsCategoriesStartsGamesAndKeepsPage()
    {
        Kit.StartUp();
        GameManager.SetProfile(Kit.NewProfile("Ann"));
        GameListScreenGUIController c = GameList();
        // Expected panels come from the repository in category order, each showing its games'
        // title tags.
        string[] expected = GameCategoryRepository.GetInstance().FindAll()
            .Select(k => k.GetTitle() + ":" + string.Join(",", k.GetGames().Select(g => g.GetTitleTag()))).ToArray();
        Assert.Equal(expected, Panels(c));
        Assert.Equal(21, c.scrollView.content.GetComponentsInChildren<GameThumb>(false).Length);

        ScrollbarAdvanced paging = c.scrollView.verticalScrollbar.GetComponent<ScrollbarAdvanced>();
        Kit.Press(paging.nextPageButton);
        // Twelve frames let the paging move settle before the current page is read.
        Kit.Frames(12);
        Assert.Equal(1, paging.GetCurrentPage());
        Kit.Press(c.scrollView.content.GetComponentsInChildren<GameThumb>(false).First(t => t.gameTitle.text == "#SunsTitle#"));
        Assert.Same(Suns, GameManager.GetGame());
        Assert.Equal("GameInfoScene", EngineHost.RequestedScene);

        // The host is cleared so the next scene request comes only from the rebuilt list.
        EngineHost.Clear();
        GameManager.GetProfile().AddLastPlayedGame(Suns);
        c = GameList();
        // A profile with a last-played game gets a "#RecentlyPlayed#" panel placed ahead of the
        // regular categories.
        Assert.Equal(new[] { "#RecentlyPlayed#:#SunsTitle#" }.Concat(expected), Panels(c));
        // The rebuilt list reopens on page 1, where the previous list was when the game was
        // chosen. startPage then reads -1, showing the saved page is used once.
        Assert.Equal(1, c.scrollView.verticalScrollbar.GetComponent<ScrollbarAdvanced>().GetCurrentPage());
        Assert.Equal(-1, GameListScreenGUIController.startPage);
        Kit.Press(c.exitButton);
        Assert.Equal("ProfileListScene", EngineHost.RequestedScene);
    }

    [Fact]
    public void GameInfo_ShowsGameAndStartsIt()
    {
        Kit.StartUp();
        Profile p = Kit.NewProfile("Ann");
        GameManager.SetProfile(p);
        GameManager.SetGame(Suns);
        GameObject root = Kit.Scene();
        GameInfoScreenGUIController c = Kit.Add<GameInfoScreenGUIController>(root);
        c.titleText = Kit.Text(root);
        c.descriptionText = Kit.Text(root);
        c.thumbnailImage = Kit.Add<Image>(root);
        c.thumbnailImage.sprite = new Sprite();
        c.backButton = Kit.Button(root, "Back");
        c.startButton = Kit.Button(root, "Start");
        // Setting a page up front shows the difference between the two buttons: back keeps
        // startPage at 2, while start resets it to -1.
        GameListScreenGUIController.startPage = 2;
        Kit.Run(root);
        Assert.Equal("#SunsTitle#", c.titleText.text);
        Assert.Equal("#SunsDescription#", c.descriptionText.text);
        Assert.Equal("Suns", c.thumbnailImage.sprite.name);
        Assert.Same(Suns.GetThumbHorizontal(), c.thumbnailImage.sprite);
        Kit.Press(c.backButton);
        Assert.Equal("GameListScene", EngineHost.RequestedScene);
        Assert.Equal(2, GameListScreenGUIController.startPage);
        Assert.Empty(p.GetLastPlayedGames());
        Kit.Press(c.startButton);
        // Only starting the game adds Suns to the profile's last-played list; going back does not.
        Assert.Equal(new[] { Suns }, p.GetLastPlayedGames());
        Assert.Equal("SunsScene", EngineHost.RequestedScene);
        Assert.Equal(-1, GameListScreenGUIController.startPage);
    }

    [Fact]
    public void EntityRepository_HandsOutCopiesInOrderAndUniqueIds()
    {
        Kit.StartUp();
        ProfileRepository repo = ProfileRepository.GetInstance();
        // Names alternate between P0 and P1, and ids are handed out sequentially from 1 to 10
        // after the guest.
        List<Profile> made = Enumerable.Range(0, 10).Select(i => Kit.NewProfile("P" + i % 2)).ToList();
        Assert.Equal(Enumerable.Range(1, 10).Select(i => i.ToString()), made.Select(p => p.GetId()));
        // Clearing the returned lists must leave the repository untouched, so FindAll and
        // FindByCriterion hand out separate lists.
        repo.FindAll().Clear();
        repo.FindByCriterion("name", "P1").Clear();
        Assert.Equal(new[] { repo.FindGuest() }.Concat(made), repo.FindAll());
        Assert.Equal(made.Where((p, i) => i % 2 == 1), repo.FindByCriterion("name", "P1"));
        repo.Remove(made[9]);
        // After id 10 is removed, the next profile gets 11, so freed ids are not reused.
        Assert.Equal("11", Kit.NewProfile("X").GetId());
    }

    [Fact]
    public void SqlRepositories_RoundTripValuesSafelyAndMatchNotesByDay()
    {
        string home = Kit.StartUp();
        // The name mixes single and double quotes, a semicolon and SQL keywords. The test expects
        // it stored and read back unchanged.
        string name = "O'Brien \"x\"; DROP TABLE profile; --";
        Profile p = Kit.NewProfile(name), q = Kit.NewProfile("Cy");
        p.SetSoundVolume(0.3f);
        // 23:30 lies late in the day, so a lookup later in the morning of that same day, or on the
        // following date, shows matching is by calendar day.
        DateTime day = new DateTime(2024, 3, 5, 23, 30, 0);
        Note(p, day, "p's day");
        Note(q, day.AddDays(1), "q's day");
        DateTime played = p.GetGamePreferences(Suns).GetLastPlayed();
        GameManager.OnApplicationQuit();

        Kit.StartUp(home);
        // A separate repository instance, initialised on its own, reads the stored preferences for
        // the reloaded profile.
        PrefsProbe prefs = new PrefsProbe();
        prefs.Initialize();
        Profile lp = ProfileRepository.GetInstance().FindById(p.GetId()), lq = ProfileRepository.GetInstance().FindById(q.GetId());
        Assert.Equal(name, lp.GetName());
        Assert.Equal(0.3f, lp.GetSoundVolume());
        GamePreferences loaded = prefs.FindByProfileAndGame(lp, Suns);
        Assert.Equal(played, loaded.GetLastPlayed());
        Assert.False(prefs.Dirty(loaded));
        loaded.SetCursorType("RedDot");
        Assert.True(prefs.Dirty(loaded));

        GameJournalNoteRepository notes = GameJournalNoteRepository.GetInstance();
        // A lookup at 08:00 on 5 March finds the note written at 23:30 that day. A lookup on 6
        // March finds no note for p, though q has one on that date.
        Assert.Equal("p's day", notes.FindByDate(lp, day.Date.AddHours(8)).GetContent());
        Assert.Null(notes.FindByDate(lp, day.AddDays(1)));
        Assert.Equal("q's day", notes.FindByDate(lq, day.AddDays(1).Date).GetContent());

        lp.SetName("Al");
        GameManager.OnApplicationQuit();
        Kit.StartUp(home);
        // Changes made after a reload are written by the next quit: the rename, and the cursor
        // type set on the loaded preferences.
        Assert.Equal("Al", ProfileRepository.GetInstance().FindById(p.GetId()).GetName());
        Assert.Equal("RedDot", GamePreferencesRepository.GetInstance().FindAll()[0].GetCursorType());
    }
}
