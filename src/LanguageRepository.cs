using System;
using UnityEngine;
using SmartLocalization;

/// <summary>
/// Repository for game languages.
/// </summary>
public class LanguageRepository : EntityRepository<Language> {

	public LanguageRepository() : base() {}

  /// <summary>
  /// Gets the singleton instance of repository.
  /// </summary>
  /// <returns>Repository instance.</returns>
	public static new LanguageRepository GetInstance() {
		return (LanguageRepository) EntityRepository<Language>.instance;
	}

  /// <summary>
  /// Initializes the repository.
  /// </summary>
	public override void Initialize() {
		base.Initialize();

    // Right-to-left cultures are skipped, so they never appear in the language list.
    foreach (SmartCultureInfo localizedLanguage in LanguageManager.Instance.GetSupportedLanguages()) {
      if (localizedLanguage.isRightToLeft) {
        continue;
      }

      Language language = new Language();
      LoadEntityData(language, localizedLanguage);
      Add(language);
    }
	}

  public Language FindByEnglishName(String englishName) {
    foreach (Language language in FindAll()) {
      // Case-insensitive match against the English name.
      if (language.GetEnglishName().ToLower().Equals(englishName.ToLower())) {
        return language;
      }
    }
    
    return null;
  }

  /// <summary>
  /// The system language enum name, such as English, is matched against English names; failing
  /// that, the default is looked up by language code, and null is returned if neither exists.
  /// </summary>
  public Language FindBySystemLanguageSettings(String defaultLanguage = "en") {
    String deviceLanguage = Application.systemLanguage.ToString();
    return FindByEnglishName(deviceLanguage) ?? FindById(defaultLanguage);
  }

  /// <summary>
  /// Loads data from SmartLocalization SmartCultureInfo dataset.
  /// </summary>
  /// <param name="language">Language entity that is about to be filled.</param>
  /// <param name="sourceData">Source data from i18n dataset.</param>
  protected void LoadEntityData(Language language, SmartCultureInfo sourceData) {
    // Fields are set by name, so these strings must match the Language field names.
    SetEntityField(language, "id", sourceData.languageCode);
    SetEntityField(language, "nativeName", sourceData.nativeName);
    SetEntityField(language, "englishName", sourceData.englishName);
    SetEntityField(language, "isRightToLeft", sourceData.isRightToLeft);
  }

}
