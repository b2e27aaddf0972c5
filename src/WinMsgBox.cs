/*
 * Shows a win amount, plays the attached clip when the amount is not empty, and hides itself after
 * a fixed delay. SetActive(true) runs OnEnable before the sound plays, so the cached AudioSource
 * is ready.
 */
using System.Collections;
using System.Collections.Generic;
using Static;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(AudioSource))]
public class WinMsgBox : MonoBehaviour
{
    [SerializeField]
    public Text txtWinAmt;

    private AudioSource audioSource;


    private void OnEnable()
    {
        audioSource = GetComponent<AudioSource>();
    }

    public void ShowWinMsg(string WinAmt)
    {
        gameObject.SetActive(true);
        txtWinAmt.text = WinAmt;

        if (!string.IsNullOrEmpty(WinAmt))
        {
            audioSource.PlayOneShot(audioSource.clip);
        }
        
        // Restarting the timer means a new win keeps the box up for the full delay.
        StopAllCoroutines();
        StartCoroutine(DisableAfterShow());
        
    }

    IEnumerator DisableAfterShow()
    {
        yield return new WaitForSeconds(Static_SettingsVariable.WinMsgShowTime);
        gameObject.SetActive(false);
        
    }
}
