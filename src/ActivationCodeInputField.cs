/*
 * Assembles an activation code from four input fields joined by hyphens and shows the activate
 * button only while that text matches the full pattern. Typing upper-cases a field and moves focus
 * on at four characters. Tab and Left Shift+Tab step between the fields and the button. A click
 * raises onCompleted only for a complete code.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ActivationCodeInputField : MonoBehaviour
{
    public Button activateButton;
    public List<InputField> inputFields = new List<InputField>();
    public GUIEvent onCompleted = new GUIEvent();

    void Start()
    {
        foreach (var inputField in inputFields)
        {
            inputField.onValueChanged.AddListener(text => OnInputFieldChanged(inputField));
        }

        activateButton.onClick.AddListener(() =>
        {
            if (IsActivationCodeEntered())
                onCompleted.Invoke();
        });

        UpdateActivateButtonState();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Tab) && !Input.GetKey(KeyCode.LeftShift))
        {
            FocusNextControll();
        }

        if (Input.GetKeyDown(KeyCode.Tab) && Input.GetKey(KeyCode.LeftShift))
        {
            FocusPrevControll();
        }
    }

    public string GetValue()
    {
        return
            inputFields[0].text + '-' +
            inputFields[1].text + '-' +
            inputFields[2].text + '-' +
            inputFields[3].text;
    }

    public bool IsActivationCodeEntered()
    {
        // Each group must be four upper-case letters or digits: "AB12-CD34-EF56-GH78" matches,
        // while an empty field leaves two adjacent hyphens and fails.
        return Regex.IsMatch(GetValue(), "^[A-Z0-9]{4}-[A-Z0-9]{4}-[A-Z0-9]{4}-[A-Z0-9]{4}$");
    }

    private void OnInputFieldChanged(InputField inputField)
    {
        inputField.text = inputField.text.ToUpper();
        UpdateActivateButtonState();

        // Typing "ab12" becomes "AB12", the caret reaches 4 and focus jumps to the next field.
        if (inputField.caretPosition == 4)
            FocusNextControll();
    }

    private void FocusNextControll()
    {
        FocusInputField(GetActiveInputFieldIndex() + 1);

        // On the last field the index passed above is out of range and ignored, so focus stays
        // there and moves to the button once the code is complete.
        if (GetActiveInputFieldIndex() == inputFields.Count - 1 &&
            IsActivationCodeEntered())
        {
            activateButton.Select();
        }
    }

    private void FocusPrevControll()
    {
        FocusInputField(GetActiveInputFieldIndex() - 1);

        // From the button the active index is -1, so -2 is ignored above and focus returns to the
        // last field.
        if (GetActiveInputFieldIndex() == -1 && isActivateButtonSelected())
        {
            FocusInputField(inputFields.Count - 1);
        }
    }

    private void FocusInputField(int index)
    {
        if (index < 0 || index > inputFields.Count - 1)
            return;

        inputFields[index].ActivateInputField();
    }

    private int GetActiveInputFieldIndex()
    {
        foreach (InputField inputField in inputFields)
        {
            if (EventSystem.current.currentSelectedGameObject == inputField.gameObject)
                return inputFields.IndexOf(inputField);
        }

        return -1;
    }

    private bool isActivateButtonSelected()
    {
        return EventSystem.current.currentSelectedGameObject == activateButton.gameObject;
    }

    private void UpdateActivateButtonState()
    {
        activateButton.gameObject.SetActive(IsActivationCodeEntered());
    }
}
