/*
 * Shows an error panel with a caption, a message and a button label, and remembers the category
 * passed to ShowError. When the button is pressed, that category goes to the listeners of
 * OnButton_Click, so one handler can react differently to each kind of error.
 */
using System;
using Assets.scripts.Utility;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ErrorMessageBox : MonoBehaviour
{
    [SerializeField]public Text txtMessage;
    [SerializeField]public Text txtCaption;
    [SerializeField]public UnityEventError OnButton_Click;

    /// <summary>
    /// Marked Serializable so the event and its listeners can be wired in the Inspector.
    /// </summary>
    [Serializable]
    public class UnityEventError : UnityEvent<ErrorCategory>
    {
    
    }
    private ErrorCategory SelectedErrorCategory;

    // Start is called before the first frame update
    void Start()
    {

    }

    public void CloseError()
    {
        gameObject.SetActive(false);
    }

    public void ShowError(string errorCaption, string errorDetails, ErrorSeverity severity,string btnText, ErrorCategory errorCategory, bool showCloseButton = false)
    {

        gameObject.SetActive(true);

        SelectedErrorCategory = errorCategory;

        txtCaption.text = errorCaption;
        txtMessage.text = errorDetails;
        txtButtonText.text = btnText;
    }

    [SerializeField] public Text txtButtonText;

    public void Button_CLick()
    {
        // This sends the category from the latest ShowError call; before any call it is the enum's
        // default value.
        OnButton_Click.Invoke(SelectedErrorCategory);

    }
}
