/*
 * Fills the UDID and version once at Start. Each Show resets the autoscroll and rewrites the
 * activation line, which reads "Demo version" while the product is not activated.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreditsScreen : GUIWindowWidget
{
    public ScrollbarAutoscroll scrollbarAutoscroll;
    public Text deviceUUIDText;
    public Text activationIDText;
    public Text versionText;

    void Start()
    {
        deviceUUIDText.text = "UDID: " + ProductManager.GetDeviceUUID();
        versionText.text = "Version: " + ProductManager.VERSION;
    }

    public override void Show()
    {
        base.Show();
        scrollbarAutoscroll.ResetScrollbar();
        activationIDText.text = ProductManager.IsActivated() ?
            "Activation ID: " + ProductManager.GetLicense().GetActivationID() : "Demo version";
    }
}
