/*
 * Shows a message popup: ShowInfoPopup activates this object and sets its text, and HideProgress
 * deactivates it.
 */
using UnityEngine;
using UnityEngine.UI;
public class InfoPopup_Handler : MonoBehaviour
{
    public Text Text_Message;
    public void ShowInfoPopup(string Message) {
        this.gameObject.SetActive (true);
        Text_Message.text = Message;
    }

    public void HideProgress() {
        this.gameObject.SetActive (false);
    }
}
