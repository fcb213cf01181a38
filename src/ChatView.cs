/*
 * Shows one chat message in a bubble that hides itself after five seconds. The public and private
 * variants differ only in their bubble and text colours, and both share one timer coroutine.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ChatView : MonoBehaviour {

    public Text ChatMessage;
    public Coroutine ShowMessageCoroutine;
	void Start () {
	
	}
    public void Show(string Message)
    {
        gameObject.GetComponent<Image>().color = new Color32(0, 198, 0, 255);
        ChatMessage.color = new Color(0, 0, 0, 255);
        // The object must be active before StartCoroutine is called, because Unity will not start
        // a coroutine on an inactive GameObject.
        gameObject.SetActive(true);
        ChatMessage.text = Message;
        // Stopping the old timer gives a newer message its full five seconds, so an earlier timer
        // cannot hide it early.
        if (ShowMessageCoroutine!=null)
        {
            StopCoroutine(ShowMessageCoroutine);
        }
        ShowMessageCoroutine = StartCoroutine(ShowMessage());
    }

    public void ShowPrivateMessage(string Message)
    {
        gameObject.GetComponent<Image>().color = new Color32(225, 22, 14, 255);
        ChatMessage.color = new Color(255, 255, 255, 255);
        gameObject.SetActive(true);
        ChatMessage.text = Message;
        if (ShowMessageCoroutine != null)
        {
            StopCoroutine(ShowMessageCoroutine);
        }
        ShowMessageCoroutine = StartCoroutine(ShowMessage());
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    IEnumerator ShowMessage()
    {
        yield return new WaitForSeconds(5f);
        Hide();
    }


}
