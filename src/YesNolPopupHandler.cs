/*
 * Runs a shared yes/no confirmation popup with progress and success states. The most recently
 * enabled instance becomes the static Instance. showYesNoPopup stores the accept and decline
 * callbacks and the dealer flag, which the Yes and No buttons then use.
 */
using UnityEngine;
using UnityEngine.UI;

public class YesNolPopupHandler : MonoBehaviour
{
    public GameObject YesNo_Dialog;
    public Text Text_YesNoMessage;
    public Text Text_YesNoTitle;
    public GameObject Success_Dialog;
    public GameObject ProgressDialog;
    public LoginOverlay ProgressDialogHandler;
    public Button Button_Yes, Button_No, Button_Ok;
    System.Action AcceptAction, DeclineAction,SuccessOkButton;

    bool IsCallForDealer;

    private static YesNolPopupHandler instance = null;
    public static YesNolPopupHandler Instance { get { return instance; } }


    void OnEnable()
    {
        instance = this;
    }

    void OnDisable()
    {
        
    }

    void Start()
    {
       
        Button_Yes.onClick.AddListener(() => {
            // Callers must use showYesNoPopup before Yes or No can be pressed, since both buttons
            // call the stored action directly.
            AcceptAction();
            // Yes leaves the popup open. Except for dealer changes, it shows progress until
            // showSuccessDialog or CloseAllDialog is called.
            if (!IsCallForDealer)
            {
                showProgressDialog();
                
            }
        });

        Button_No.onClick.AddListener(() => {
            DeclineAction();
            HidePopup();
        });
       
    }

   public void showYesNoPopup(string Title,string Message, System.Action _AcceptAction, System.Action _DeclineAction,bool IsCallFromChangeDealer=false)
    {
        IsCallForDealer = IsCallFromChangeDealer;
        Success_Dialog.SetActive(false);
        gameObject.SetActive(true);
        YesNo_Dialog.SetActive(true);
        Text_YesNoMessage.text = Message;
        // An empty title keeps whatever title was shown last.
        if (!string.IsNullOrEmpty(Title))
        {
            Text_YesNoTitle.text = Title;
        }        
        AcceptAction = _AcceptAction;
        DeclineAction = _DeclineAction;        
    }    

    public void HidePopup()
    {
        gameObject.SetActive(false);
        YesNo_Dialog.SetActive(false);
        Success_Dialog.SetActive(false);
        ProgressDialogHandler.HideProgress();
    }
    //Call This method after success response come
    public void showSuccessDialog()
    {
        // Hides the question and the progress and shows the success panel, while the popup itself
        // stays active.
        YesNo_Dialog.SetActive(false);
        ProgressDialogHandler.HideProgress();
        Success_Dialog.SetActive(true);

    }

    public void showProgressDialog()
    {

        ProgressDialogHandler.ShowProgres();

    }
    public void CloseAllDialog()
    {
        ProgressDialogHandler.HideProgress();
        gameObject.SetActive(false);
        YesNo_Dialog.SetActive(false);
        Success_Dialog.SetActive(false);
    }
}
