/*
 * Activates the popup's object and writes the given message into its text.
 */
using Assets.scripts.Utility;
using UnityEngine;
using UnityEngine.UI;

public class popupScript : MonoBehaviour
{
    [SerializeField]
    public Text txtMessage;

    public void ShowPopup(string message, ErrorSeverity severity)
    {
        gameObject.SetActive(true);
        txtMessage.text = message;
    }
}
