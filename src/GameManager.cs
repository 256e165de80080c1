using System;
using UnityEngine;
using SmartLocalization;

/// <summary>
/// Holds the current profile, game and language, creates the repositories at start-up and saves
/// them on quit.
/// </summary>
public class GameManager {

  protected static Profile profile;
  protected static Game game;
  protected static Language language;

  /// <summary>
  /// Runs before the first scene's code: creates every repository (each registers itself as its
  /// type's instance), then picks the language from the system settings.
  /// </summary>
  [RuntimeInitializeOnLoadMethod]
  public static void Initialize () {
    new ProfileRepository().Initialize();
    new GamePreferencesRepository().Initialize();
    new GameJournalRecordRepository().Initialize();
    new GameJournalNoteRepository().Initialize();
    new LanguageRepository().Initialize();
    new GameRepository().Initialize();
    new GameCategoryRepository().Initialize();

    language = LanguageRepository.GetInstance().FindBySystemLanguageSettings();
    LanguageManager.Instance.ChangeLanguage(language.GetId());
  }

  /// <summary>
  /// The folder of the database and the licence file.
  /// </summary>
  public static String GetApplicationDataPath () {
    return Application.persistentDataPath;
  }

  /// <summary>
  /// The selected profile, else the guest, so it is never null.
  /// </summary>
  public static Profile GetProfile () {
    return profile ?? ProfileRepository.GetInstance().FindGuest();
  }

  public static void SetProfile (Profile profile) {
    GameManager.profile = profile;
  }

  public static bool IsProfileSelected () {
    return profile != null;
  }

  public static Game GetGame () {
    return game;
  }

  public static void SetGame (Game game) {
    GameManager.game = game;
  }

  public static Language GetLanguage () {
    return language;
  }

  /// <summary>
  /// Makes the language current here only; the caller changes SmartLocalization's language itself.
  /// </summary>
  public static void SetLanguage (Language language) {
    GameManager.language = language;
  }

  /// <summary>
  /// Writes every SQL repository's changes to the database.
  /// </summary>
  public static void OnApplicationQuit () {
    ProfileRepository.GetInstance().Flush();
    GamePreferencesRepository.GetInstance().Flush();
    GameJournalRecordRepository.GetInstance().Flush();
    GameJournalNoteRepository.GetInstance().Flush();
  }
}
