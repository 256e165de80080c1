/*
 * Settings window that fills its difficulty and cursor lists at Awake and observes all five option
 * widgets. Show loads the current volumes, difficulty, cursor and background into the widgets; any
 * later change of one widget re-applies every setting at once to the sound controller, difficulty
 * controller and GUI controller.
 */
using UnityEngine;

using UnityEngine.UI;

/**
 * GameGUISettingsScreen.
 */
public class GameGUISettingsScreen : GUIWindowWidget
{
    public GUITextOptionsWidget soundOptions;
	public GUITextOptionsWidget musicOptions;
    public GUITextOptionsWidget difficultyOptions;    
    public GUITextOptionsWidget cursorOptions;
    public GUIToggleGroupWidget backgroundToogleGroup;
    
    // flag to ignore change during setup
    protected bool ignoreChanges = false;
    protected ScreenCursor screenCursor;
    
    // Override Awake
    protected override void Awake()
    {
    	// Base Awake first subscribes the confirm and cancel buttons and any inspector-listed
    	// observed widgets.
    	base.Awake ();
    	
    	// screen cursor
    	screenCursor = GameGUIController.GetInstance().screenCursor;
    	
    	// add difficulty options
    	difficultyOptions.options.Clear();
    	foreach (GameDifficultyDesc desc in GameDifficultyController.GetInstance().GetDifficulties())
    	{
    		// Each option shows the difficulty's display name and stores its id, which
    		// SetDifficulty receives back.
    		difficultyOptions.options.Add (new GUITextOptionValue(desc.GetDisplayName(), desc.GetId()));
    	}
    	
        // add cursor options
        cursorOptions.options.Clear();
        foreach(string typeName in screenCursor.GetSupportedCursorTypes())
        {
            // The label wraps the type name in '#' characters, and the value is the bare type name
            // passed to SetCursorType.
            cursorOptions.options.Add(new GUITextOptionValue("#" + typeName + "#", typeName));
        }

        // add observables
    	AddObservedWidget (this.soundOptions);
		AddObservedWidget(this.musicOptions);
    	AddObservedWidget (this.difficultyOptions);
        AddObservedWidget (this.cursorOptions);
        AddObservedWidget(this.backgroundToogleGroup);
    }

    public override void Show ()
    {
        // The flag stays set while the widgets are loaded, so change events they raise are not
        // applied back as new settings.
        base.Show();
        
        // ignore reciving changes
        ignoreChanges = true;
        
        // setup options
    	soundOptions.SetIndex ((int) (SoundController.GetInstance().GetSoundVolume() * 5), true);
		// Volumes map to option indices by times five: 0.6 becomes index 3, and
		// OnObservedWidgetChange divides by 5 to get 0.6 back.
		musicOptions.SetIndex ((int) (SoundController.GetInstance().GetMusicVolume() * 5), true);
        difficultyOptions.SetValue(GameDifficultyController.GetInstance().GetDifficulty().GetId(), true);
        // The stored cursor type is mapped through the screen cursor before selection.
        cursorOptions.SetValue(screenCursor.MapCursorType(GameManager.GetProfile().GetGamePreferences().GetCursorType()), true);
        backgroundToogleGroup.SetValue(GameManager.GetProfile().GetGamePreferences().GetBackgroundColor());

    	// allow receiving changes again
    	ignoreChanges = false;
    }
    
    // Override observed widget change
    protected override void OnObservedWidgetChange()
    {
    	// don't process changes during setup
    	if (ignoreChanges)
    		return;
    		
    	// super
    	base.OnObservedWidgetChange();
    	
    	// sound
        SoundController.GetInstance().SetSoundVolume(soundOptions.GetIndex() / 5f);
		SoundController.GetInstance().SetMusicVolume(musicOptions.GetIndex() / 5f);
    	
    	// difficulty
    	GameDifficultyController.GetInstance().SetDifficulty (difficultyOptions.GetSelectedValue());

        // Background
        GameGUIController.GetInstance().SetBackgroundColor(backgroundToogleGroup.GetSelectedValue());
        
    	// Cursor
    	GameGUIController.GetInstance().SetCursorType(cursorOptions.GetSelectedValue());
    }
}
