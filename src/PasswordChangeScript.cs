/*
 * Checks the three password fields and, if they pass, starts a coroutine that sends the change
 * request to the retailer service. The outcome is reported through a popup or the error dialog.
 * ChangePassword is the entry point, because the coroutine expects input that is already trimmed
 * and checked. A successful reply clears all three fields, while a refused one leaves them so the
 * user can correct them.
 */
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using Static;
using Assets.scripts.Utility;
using UnityEngine.SceneManagement;
using Models;

public class PasswordChangeScript : MonoBehaviour
{

    [SerializeField]
    public ErrorMessageBox _ErrorDialog;

    [SerializeField]
    public popupScript _PopupMessageBox;

    [SerializeField]
    private InputField txtOldPassword;

    [SerializeField]
    private InputField txtNewPassword;

    [SerializeField]
    private InputField txtNewPasswordRe;

    public void ToggleWindow(bool IsActive)
    {
        gameObject.SetActive(IsActive);
    }

    public void ClosePasswordPage()
    {
        ToggleWindow(false);
    }

    public void ButtonClickClose_BackToGame()
    {
        // The flag picks the return target: either the game selection scene, or the scene for the
        // game type that was last selected.
        if (Static_RuntimeVariable.ChangePassFromLobby)
        {
            SceneManager.LoadScene(Static_FixedVariable.SceneName_GameSelection);
        }
        else
        {
            SceneManager.LoadScene(Static_FixedVariable.SceneNameByGameTypeID((int)Static_RuntimeVariable.SelectedGameType));
        }

    }

    public void ChangePassword()
    {
        // Inputs are trimmed first, so leading and trailing spaces neither count toward the length
        // check nor reach the server.
        string OldPass = txtOldPassword.text.Trim();
        string NewPass = txtNewPassword.text.Trim();
        string NewPass_Re = txtNewPasswordRe.text.Trim();

        if (string.IsNullOrEmpty(OldPass) || string.IsNullOrEmpty(NewPass) || string.IsNullOrEmpty(NewPass_Re))
        {
            _PopupMessageBox.ShowPopup(Static_FixedVariable.Message_PasswordBlank, ErrorSeverity.Danger);
            return;
        }

        if (NewPass_Re != NewPass)
        {
            _PopupMessageBox.ShowPopup(Static_FixedVariable.Message_PasswordNotMatch, ErrorSeverity.Danger);
            return;
        }

        // The checks run in the order blank, mismatch, length, and only the first failure is
        // shown. For example, "abcd" is rejected and "abcde" passes.
        if (NewPass.Length < 5)
        {
            _PopupMessageBox.ShowPopup(Static_FixedVariable.Message_PasswordMinRequire, ErrorSeverity.Danger);
            return;
        }

        StartCoroutine(ChangePasswordApi(Static_RuntimeVariable.Common_Request,OldPass,NewPass));
    }

    private void ClearPasswordField()
    {
        txtOldPassword.text = "";
        txtNewPassword.text = "";
        txtNewPasswordRe.text = "";
    }

    IEnumerator ChangePasswordApi(Common_Request Common_Request,string OldPassword , string NewPassword)
    {
        // The shared request object is sent as a UTF-8 JSON body alongside the URL parameters.
        var datajson = new UTF8Encoding()
    .GetBytes(JsonConvert.SerializeObject(Common_Request));

        // Both values are percent-encoded so that characters like &, = or spaces cannot split the
        // query string.
        string serviceUrl = string.Format(Static_ServiceVariable.ServiceURL_RetailerPasswordChange, Uri.EscapeDataString(OldPassword), Uri.EscapeDataString(NewPassword));

        using (UnityWebRequest www = UnityWebRequest.Get(serviceUrl))
        {
            www.certificateHandler = new AcceptAllCertificatesSignedWithASpecificKeyPublicKey();
            www.timeout = Static_ServiceVariable.ServiceRequestTimeout;
            www.downloadHandler = new DownloadHandlerBuffer();
            www.uploadHandler = new UploadHandlerRaw(datajson);
            www.SetRequestHeader(Static_ServiceVariable.ServiceRequestContentHeader, Static_ServiceVariable.ServiceRequestContentType);
            yield return www.SendWebRequest();

            // A null error means the server answered; the reply's Status then decides between the
            // success and warning popups.
            if (www.error == null)
            {
                ResponseBase response = JsonConvert.DeserializeObject<ResponseBase>(www.downloadHandler.text);

                if (response.Status)
                {

                    ClearPasswordField();
                    _PopupMessageBox.ShowPopup(response.Message, ErrorSeverity.Success);
                    
                }
                else
                {
                    _PopupMessageBox.ShowPopup(response.Message, ErrorSeverity.Warning);
                }

            }
            else if (www.isNetworkError)
            {
                // The button label and category passed here come back through the dialog's click
                // event, so its listener can choose a recovery step.
                _ErrorDialog.ShowError(Static_FixedVariable.Error_Code_NetworkIssue, Static_Function.TruncateLongString(www.error, 100), ErrorSeverity.Danger, "Login", ErrorCategory.Ethernet);
            }
            else
            {
                _ErrorDialog.ShowError(Static_FixedVariable.Error_Code_InternalSystemError, Static_Function.TruncateLongString(www.error, 100), ErrorSeverity.Warning, "Reload", ErrorCategory.Warning);
            }
        }
    }
}
