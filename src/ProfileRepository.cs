/*
 * Persists player profiles in the profile table and supplies an in-memory guest profile under
 * GUEST_ID. Initialize adds the guest before base.Initialize loads the stored rows, and
 * IsPersistent keeps the guest out of the database. Removing a profile also removes its game
 * preferences, journal notes and journal records from their repositories.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Repository for Profile entities.
/// </summary>
public class ProfileRepository : SQLEntityRepository<Profile> {

  /// <summary>
  /// Rows are updated and deleted by int.Parse of the id, so stored profile ids must be numeric
  /// strings.
  /// </summary>
  public const String GUEST_ID = "0";

  public ProfileRepository() : base() {}
		
	protected override String GetTableName () {
    return "profile";
	}

	protected override String GetCreateTableQuery () {
    return
      "CREATE TABLE `" + GetTableName() + "` (" +
      "`id` TEXT NOT NULL, " +
      "`name` TEXT NOT NULL, " +
      "`avatarName` TEXT NOT NULL, " +
      "`soundVolume` REAL NOT NULL, " +
      "`musicVolume` REAL NOT NULL, " +
      "`defaultDifficultyLevel` TEXT NOT NULL, " +
      "`defaultCursorType` TEXT NOT NULL, " +
      "`defaultBackgroundColor` TEXT NOT NULL, " +
      "PRIMARY KEY(`id`) )";
	}

	protected override List<String> GetEntityFieldsNames () {
    List<String> fields = new List<String>();
    fields.Add("id");
    fields.Add("name");
    fields.Add("avatarName");
    fields.Add("soundVolume");
    fields.Add("musicVolume");
    fields.Add("defaultDifficultyLevel");
    fields.Add("defaultCursorType");
    fields.Add("defaultBackgroundColor");
    return fields;
	}

  /// <summary>
  /// Gets singleton instance of profile repository.
  /// </summary>
  /// <returns>Profile repository instance.</returns>
	public static new ProfileRepository GetInstance () {
    return (ProfileRepository) EntityRepository<Profile>.instance;
	}

  /// <summary>
  /// Initializes the repository with guest profile.
  /// </summary>
  public override void Initialize() {
    // Only id, name and avatar are set; volumes and defaults keep the Profile field initializers.
    Profile guest = new Profile();
    SetEntityField(guest, "id", GUEST_ID);
    SetEntityField(guest, "name", "Guest");
    SetEntityField(guest, "avatarName", "GuestProfile");
    Add(guest);

    base.Initialize();
  }

  public Profile FindGuest () {
    return FindById(GUEST_ID);
  }

  public override void Remove(Profile profile) {
    // The profile is removed first; its dependents are still found by profileId, which the removed
    // profile object keeps.
    base.Remove(profile);

    // Cascade deletion of existing game preferences.
    foreach (GamePreferences preferences in GamePreferencesRepository.GetInstance().FindByCriterion("profileId", profile.GetId())) {
      GamePreferencesRepository.GetInstance().Remove(preferences);
    }

    // Cascade deletion of existing journal notes.
    foreach (GameJournalNote note in GameJournalNoteRepository.GetInstance().FindByCriterion("profileId", profile.GetId())) {
      GameJournalNoteRepository.GetInstance().Remove(note);
    }

    // Cascade deletion of existing journal records.
    foreach (GameJournalRecord record in GameJournalRecordRepository.GetInstance().FindByCriterion("profileId", profile.GetId())) {
      GameJournalRecordRepository.GetInstance().Remove(record);
    }
  }

  protected override bool IsPersistent (Profile entity) {
    // The guest is never inserted, updated or deleted in the table, so changes to it last only for
    // the session.
    return !entity.IsGuest();
  }

}
