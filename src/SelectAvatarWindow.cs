/// <summary>
/// Window holding the avatar toggle group that ProfileWizardScreen sets and reads.
/// </summary>
public class SelectAvatarWindow : GUIWindowWidget
{
    public GUIToggleGroupWidget avatarToggleGroup;
}
