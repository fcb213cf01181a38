/*
 * Shows or hides a loading overlay. The progress methods pair with HideProgress and the
 * loading-text methods with HideLoadingText, and each toggles the overlay's own game object
 * together with its own element.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoginOverlay : MonoBehaviour
{
    public ProgressLoader ProgressLoader;
    public Text TextLoading;

    public void ShowProgres()
    {
        gameObject.SetActive(true);
        ProgressLoader.Show();
    }

    public void ShowProgress(string Message)
    {
        if(gameObject!=null)
        {
            gameObject.SetActive(true);
        }
        ProgressLoader.Show(Message);
    }

    public void HideProgress()
    {
        gameObject.SetActive(false);
        ProgressLoader.Hide();
    }

    public void ShowLoadingText(string Message)
    {
        gameObject.SetActive(true);
        TextLoading.text = Message;
        TextLoading.gameObject.SetActive(true);
    }
    public void HideLoadingText()
    {
      gameObject.SetActive(false);
        TextLoading.gameObject.SetActive(false);
    }
}
