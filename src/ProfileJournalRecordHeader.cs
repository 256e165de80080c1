/*
 * Displays a journal day header: the date as yyyy-MM-dd and a note icon that is visible only when
 * a note is passed.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ProfileJournalRecordHeader : MonoBehaviour
{
    public Text dateText;
    public Image noteIcon;
    public GUIButtonWidget journalNoteButton;

    private void Start()
    {
        // Deactivating and then reactivating runs Unity's disable and enable cycle on the button
        // once.
        journalNoteButton.gameObject.SetActive(false);
        journalNoteButton.gameObject.SetActive(true);
    }

    public void SetDate(DateTime date)
    {
        dateText.text = date.ToString("yyyy-MM-dd");
    }

    public void SetGameJournalNote(GameJournalNote gameJournalNote = null)
    {
        noteIcon.gameObject.SetActive(gameJournalNote != null);
    }
}
