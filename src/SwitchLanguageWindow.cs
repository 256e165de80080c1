using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Lists the languages as toggles made from a pattern, valued by language id. Confirming makes the
/// chosen language current in the game and in the localisation library; the choice is not stored.
/// </summary>
public class SwitchLanguageWindow : GUIWindowWidget
{
    public GUIToggleGroupWidget languageToggleGroup;
    /// <summary>
    /// Toggle copied once for each language; its child Text shows the native name and its child
    /// Image the flag.
    /// </summary>
    public GUIToggleWidget languageTogglePattern;

    protected override void Awake()
    {
        base.Awake();

        foreach (Language language in LanguageRepository.GetInstance().FindAll())
        {
            GUIToggleWidget toggle = Instantiate(languageTogglePattern, languageTogglePattern.transform.parent);
            toggle.value = language.GetId();
            toggle.GetComponentInChildren<Text>().text = language.GetNativeName();
            toggle.GetComponentInChildren<Image>().sprite = language.GetFlag();
            languageToggleGroup.AddToggle(toggle);
        }

        languageTogglePattern.gameObject.SetActive(false);
    }

    public override void Show()
    {
        base.Show();

        languageToggleGroup.SetValue(GameManager.GetLanguage().GetId());
    }

    protected override void OnConfirmed()
    {
        Language language = LanguageRepository.GetInstance().FindById(languageToggleGroup.GetSelectedValue());
        GameManager.SetLanguage(language);
        LanguageManager.Instance.ChangeLanguage(language.GetId());
    }
}
