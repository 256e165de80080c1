/*
 * Creates, edits or removes the journal note for one profile and day. SetWizardData must run
 * before Show: a null note opens an empty editable field, while an existing note opens read-only
 * behind an edit button. Confirming trims the text and writes it back through the note repository,
 * firing OnChange when the stored content changes.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class GameJournalNoteWizardWindow : GUIWindowWidget
{
    public Text headerText;
    public InputField noteInput;

    public Color readonlyColor;
    public Color editColor;

    public GUIButtonWidget editButton;

    protected Profile profile;
    protected DateTime date;
    protected GameJournalNote gameJournalNote;

    public override void Show()
    {
        base.Show();

        // Cleared on every Show, so the update-mode listener below is not added again each time
        // the window opens.
        editButton.OnChange.RemoveAllListeners();

        noteInput.text = IsCreateWizard() ? string.Empty : gameJournalNote.GetContent();
        
        if (IsCreateWizard())
        {
            noteInput.GetComponent<Image>().color = editColor;
            noteInput.readOnly = false;
            noteInput.ActivateInputField();

            editButton.gameObject.SetActive(false);
        }

        if (IsUpdateWizard())
        {
            noteInput.GetComponent<Image>().color = readonlyColor;
            noteInput.readOnly = true;

            editButton.gameObject.SetActive(true);

            editButton.OnChange.AddListener(() =>
            {
                noteInput.readOnly = false;
                noteInput.GetComponent<Image>().color = editColor;

                editButton.gameObject.SetActive(false);
            });
        }
    }

    public void SetWizardData(DateTime date, Profile profile, GameJournalNote gameJournalNote = null)
    {
        this.date = date;
        this.profile = profile;
        this.gameJournalNote = gameJournalNote;
        UpdateHeaderText();
    }

    protected override void OnConfirmed()
    {
        base.OnConfirmed();
        noteInput.text = noteInput.text.Trim();

        if (noteInput.text == string.Empty && gameJournalNote == null) return;

        // Execution continues past the removal: the note is not null, so the content check below
        // still compares the empty text with its stored content.
        if (noteInput.text == string.Empty && gameJournalNote != null)
        {
            GameJournalNoteRepository.GetInstance().Remove(gameJournalNote);
        }

        if (gameJournalNote == null)
        {
            // From here the field holds the new note, so a later Show without SetWizardData would
            // open in update mode.
            gameJournalNote = GameJournalNoteRepository.GetInstance().New();
            gameJournalNote.SetProfile(profile);
            gameJournalNote.SetDate(date);   
        }

        if (!noteInput.text.Equals(gameJournalNote.GetContent()))
        {
            gameJournalNote.SetContent(noteInput.text);
            OnChange.Invoke();
        }
    }

    protected void UpdateHeaderText()
    {
        headerText.text = date.ToString("yyyy-MM-dd") + " | " + profile.GetName();
    }

    protected bool IsCreateWizard()
    {
        return gameJournalNote == null;
    }

    protected bool IsUpdateWizard()
    {
        return gameJournalNote != null;
    }
}
