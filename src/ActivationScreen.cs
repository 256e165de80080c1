/*
 * Shows the device UUID and passes each completed code from the input control to ProductManager.
 * It reports failures in the status text and swaps to the success section once the product reports
 * itself activated. The try and run buttons both just confirm the window.
 */
using UnityEngine;
using UnityEngine.UI;

public class ActivationScreen : GUIWindowWidget
{
    public GameObject noActivationCodeSection;
    public GameObject activationSuccessfulSection;

    public ActivationCodeInputField activationCodeInputField;

    public Text deviceUUIDText;
    public Text statusText;
    public Button tryFentaVanButton;
    public Button runFentaVanButton;
    public Button visitWebsiteButton;

    void Start()
    {
        deviceUUIDText.text = "UDID: " + ProductManager.GetDeviceUUID();
        visitWebsiteButton.onClick.AddListener(() => Application.OpenURL("http://fentavan.example/"));
        tryFentaVanButton.onClick.AddListener(Confirm);
        runFentaVanButton.onClick.AddListener(Confirm);
        activationCodeInputField.onCompleted.AddListener(TryActivate);
    }

    private void TryActivate()
    {
        string activationCode = activationCodeInputField.GetValue();
        statusText.color = Color.white;
        statusText.text = string.Empty;

        try
        {
            // A connection error shows a yellow tag and an activation error shows its message in
            // red. Any other exception leaves this method.
            ProductManager.Activate(activationCode);
        }
        catch (ProductManager.ConnectionErrorException)
        {
            statusText.color = Color.yellow;
            statusText.text = "#NetworkConnectionError#";
        }
        catch (ProductManager.ActivationErrorException e)
        {
            statusText.color = Color.red;
            statusText.text = e.Message;
        }

        // Checked after either outcome, so the success view depends on the stored activation state
        // and not on whether Activate threw.
        if (ProductManager.IsActivated())
        {
            noActivationCodeSection.SetActive(false);
            activationSuccessfulSection.SetActive(true);
            activationCodeInputField.activateButton.gameObject.SetActive(false);
        }
    }
}
