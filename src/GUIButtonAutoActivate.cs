/*
 * Once the component is enabled and activationDelayTime seconds pass, it activates the linked
 * button; disabling the component first cancels the pending call.
 */
using UnityEngine;

public class GUIButtonAutoActivate : MonoBehaviour
{
    public GUIButtonWidget buttonWidget;
    public float activationDelayTime;

    private void OnEnable()
    {
        Invoke("Activate", activationDelayTime);
    }

    private void OnDisable()
    {
        CancelInvoke("Activate");
    }

    private void Activate()
    {
        if (buttonWidget.enabled)
        {
            buttonWidget.Invoke("OnActivate", 0f);
        }
    }
}
