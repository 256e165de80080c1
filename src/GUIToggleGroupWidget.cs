/*
 * A radio-style group of toggles. The group listens to each toggle's OnChange, and when one turns
 * on, it switches the others off and re-enables them. It disables the chosen toggle so it cannot
 * be clicked off, records its index and fires the group's OnChange. An index of -1 means nothing
 * is selected.
 */
using System.Collections.Generic;

public class GUIToggleGroupWidget : GUIWidget
{
    public List<GUIToggleWidget> toggles = new List<GUIToggleWidget>();
	protected int index = -1;

    private void Awake()
    {
        for (int i = 0; i < toggles.Count; i++)
		{
			GUIToggleWidget toggle = toggles[i];

	        int j = i; //So that we are only working with a local copy of i
			toggle.OnChange.AddListener(() => { OnToggleChange(toggles[j]); });			
		}
    }

	public void AddToggle(GUIToggleWidget toggleWidget)
	{
		// A toggle already in the list is not added again, so it never gets a second listener.
		if (toggles.Contains(toggleWidget))
			return;

		toggles.Add(toggleWidget);
		toggleWidget.OnChange.AddListener(()=>{ OnToggleChange(toggleWidget); });
	}

	public int GetIndex()
	{
		return this.index;
	}

	public GUIToggleWidget GetSelectedToggle()
	{
		if (index == -1)
			return null;

		return toggles[index];
	}

	public string GetSelectedValue()
	{
		if (index == -1)
			return null;

		return this.GetSelectedToggle().value;
	}

	public void SetValue(string value)
	{
		// Null clears every toggle and the selection, and re-enables all toggles.
		if (value == null)
		{
			foreach (GUIToggleWidget toggle in toggles)
			{
				toggle.SetIsOn(false);
				toggle.enabled = true;
			}
			index = -1;
		}

		foreach (GUIToggleWidget toggle in toggles)
		{
			// Turning a match on fires its OnChange, which runs OnToggleChange and updates the
			// index and the other toggles.
			if (toggle.value.Equals(value))
				toggle.SetIsOn(true);
		}
	}

    protected void OnToggleChange(GUIToggleWidget changedToggle)
    {
		// Toggles switching off are ignored; only a toggle turning on changes the selection.
		if (!changedToggle.isOn)
			return;

		for (int i = 0; i < toggles.Count; i++ )
		{
			GUIToggleWidget toggle = toggles[i];
			if (toggle != changedToggle)
			{
				toggle.SetIsOn(false);
				toggle.enabled = true;
			}
	        else
	        {
	            // Disabling the selected toggle makes its OnActivate return early, so clicking it
	            // again cannot clear the group.
	            toggle.enabled = false;
	        }
        }

	    index = FindActiveToggleIndex(changedToggle);
        OnChange.Invoke();
    }

	protected int FindActiveToggleIndex(GUIToggleWidget toggle)
	{
		for (int i = 0; i < toggles.Count; i++)
		{
			if (toggles[i] == toggle)
			{
				return i;
			}
		}

		return -1;
	}
}
