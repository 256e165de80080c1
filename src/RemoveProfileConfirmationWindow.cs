/*
 * Asks to confirm removing a profile, showing in headerText the name that SelectProfileScreen
 * fills in.
 */
using UnityEngine;
using UnityEngine.UI;

public class RemoveProfileConfirmationWindow : GUIWindowWidget
{
    public Text headerText;

    void Start()
    {
      
    }

    void Update()
    {
       
    }
}
