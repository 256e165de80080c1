/*
 * A left/right selector over a list of text options. The prev and next buttons' OnChange events
 * step the index. SetIndex updates the label and fires OnChange only when the index actually
 * changes. It also disables whichever arrow would step past an end.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using System;

[Serializable]
public class GUITextOptionValue
{
    public string displayText;
    public string value;

    /// <summary>
    /// value defaults to an empty string when only display text is given.
    /// </summary>
    public GUITextOptionValue(string displayText, string value = "")
    {
        this.displayText = displayText;
        this.value = value;
    }
}

public class GUITextOptionsWidget : GUIWidget
{
    public List<GUITextOptionValue> options;

    public Text valueText;
    public GUIButtonWidget prevButton;
    public GUIButtonWidget nextButton;
    protected int index = 0;

    private void Start()
    {
        nextButton.OnChange.AddListener(SetNextOption);
        prevButton.OnChange.AddListener(SetPrevOption);
    }
    public void SetNextOption()
    {
        SetIndex(index + 1);
    }

    public void SetPrevOption()
    {
        SetIndex(index - 1);
    }

    public void SetValue(string optionValue, bool invokeOnChange = true)
    {
        // When no option matches, the selection is left unchanged. When several match, each one
        // calls SetIndex, so the last match wins.
        foreach (GUITextOptionValue option in options)
        {
            if (option.value == optionValue)
            {
                SetIndex(options.IndexOf(option), invokeOnChange);
            }
        }
    }

    public void SetIndex(int newIndex, bool invokeOnChange = true)
    {
        int prevIndex = index;
        // Out-of-range indices are ignored, so pressing next on the last option does nothing.
        if (newIndex < 0 || newIndex > options.Count - 1)
            return;

        index = newIndex;
        valueText.text = options[newIndex].displayText;

        if (newIndex != prevIndex && invokeOnChange)
        {
            OnChange.Invoke();
        }

        // With 3 options, index 2 disables next and keeps prev enabled; index 0 disables prev.
        prevButton.enabled = index > 0;
        nextButton.enabled = index < options.Count - 1;
    }

    public int GetIndex()
    {
        return index;
    }

    public GUITextOptionValue GetSelectedOption()
    {
        // This throws if options is empty.
        return options[index];
    }

    public string GetSelectedValue()
    {
        return GetSelectedOption().value;
    }
}
