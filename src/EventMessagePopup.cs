/*
 * Shows a text message in a popup that sits under a parent container: Show turns on the parent and
 * then itself, and OK turns both off again.
 */
using UnityEngine;
using UnityEngine.UI;

public class EventMessagePopup : MonoBehaviour
{
    public Button OkButton;
    public Text Message;

    void Start()
    {
        OkButton.onClick.AddListener(() =>
        {
            this.gameObject.SetActive(false);
            this.gameObject.transform.parent.gameObject.SetActive(false);
        });
    }

    public void Show(string message)
    {
        // The parent is activated too, because a child stays hidden while its parent is inactive.
        this.gameObject.transform.parent.gameObject.SetActive(true);
        this.gameObject.SetActive(true);

        Message.text = message;
    }
}
