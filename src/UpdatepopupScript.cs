/*
 * Shows a popup whose OK button opens the app's store page.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpdatepopupScript :  MonoBehaviour {

    public Button OkButton;
    public Text Message; 
    void Start () {

        OkButton.onClick.AddListener(() => {

            // Only Android and iPhone open a page; on any other platform OK does nothing and the
            // popup stays open.
            if (Application.platform == RuntimePlatform.Android)
            {
                Application.OpenURL("market://details?id=com.example.cards");
            }

            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                Application.OpenURL("itms-apps://itunes.apple.com/us/app/example-cards/idAPP_STORE_ID?ls=1&mt=8");
            }

        });
      
    }

    public void Show()
    {
        gameObject.SetActive(true);     
    }

    public void SetMessage(string Msg)
    {
        Message.text = Msg;
    }
}
