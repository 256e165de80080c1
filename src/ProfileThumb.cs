/*
 * Shows one profile's name and avatar on a thumb and stores the profile id as its toggle's value,
 * which SelectProfileScreen later resolves back to a profile.
 */
using SmartLocalization.Editor;
using UnityEngine;
using UnityEngine.UI;

public class ProfileThumb : MonoBehaviour
{
    public Text profileName;
    public Image profileThumb;
    public GUIToggleWidget profileToggle;

    protected Profile profile;

    void Start()
    {
    
    }

    void Update()
    {
    
    }

    public void SetProfile(Profile profile)
    {
        this.profile = profile;
        profileName.text = profile.GetName();
        profileThumb.sprite = profile.GetAvatar();

        if (profileToggle != null)
        {
            profileToggle.value = profile.GetId();
        }

        if (profile.IsGuest())
        {
            // A guest thumb gets a LocalizedText component and the #Guest# tag in place of its
            // name.
            profileName.gameObject.AddComponent<LocalizedText>();
            profileName.text = "#Guest#";
        }
    }
}
