/*
 * Runs the buddy chat popup. showChatPopup can fill the history text, stores the send callback and
 * shows the popup. Start wires the buttons: Send passes the input text to the stored callback and
 * then hides the popup, Close only hides it, and eight quick-message buttons put preset phrases
 * into the input field. Hiding deactivates the popup and then posts PopupHandler.CLOSE_OVERLAY.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using InputField = UnityEngine.UI.InputField;
using static JsonData.JsonUtils;
using AssemblyCSharp;

public class BuddyChatHandler : MonoBehaviour
{
    public Button CloseButton;
    public InputField MessageInput;
    public Button SendMessageButton;
    public Button ChatMessage1;
    public Button ChatMessage2;
    public Button ChatMessage3;
    public Button ChatMessage4;
    public Button ChatMessage5;
    public Button ChatMessage6;
    public Button ChatMessage7;
    public Button ChatMessage8;
    public Text Text_MessageList;
    /// <summary>
    /// Set by showChatPopup; the Send button calls it with the raw input text, which may be empty.
    /// </summary>
    private Action<string> SendMessageAction;

    void OnEnable()
    {
        // Clears the input each time the popup is shown, so an earlier draft does not carry over.
        MessageInput.text = null;
    }

    void OnDisable()
    {
    }

    /// <summary>
    /// A null BuddyMessage opens the popup without replacing the shown history. SendMessageAction
    /// replaces any callback from an earlier opening.
    /// </summary>
    public void showChatPopup(Action<string> SendMessageAction, BuddyMessagesArray BuddyMessage = null)
    {
        if(BuddyMessage!=null)
        {
            SetMessage(BuddyMessage);
        }

        this.SendMessageAction = SendMessageAction;
        gameObject.SetActive(true);
    }

    public void SetMessage(BuddyMessagesArray _BuddyMessage)
    {
        string Message = null;
        // Messages are joined with newlines in array order, so items "Hi" and "Yes" give
        // "Hi\nYes". An empty data array sets the history text to null.
        foreach (var item in _BuddyMessage.data)
        {
            if(string.IsNullOrEmpty(Message))
            {
                Message = item.Message;
            }
            else 
            {
                Message += "\n"+item.Message; 
            }    
        }    

        Text_MessageList.text = Message; 
    }

    public void SetMessage(string _BuddyMessage)
    {
        // Message starts out null, so the first branch runs every time and the history text
        // becomes just this one message.
        string Message = null;
        if(string.IsNullOrEmpty(Message))
        {
            Message = _BuddyMessage;
        }
        else 
        {
            Message += "\n"+_BuddyMessage; 
        }    

        Text_MessageList.text = Message; 
    }

    void Start()
    {
        MessageInput.text = null;
        CloseButton.onClick.AddListener(()=>{
        	HidePopup();
        });

        // The callback runs before the popup hides and posts CLOSE_OVERLAY.
        SendMessageButton.onClick.AddListener(()=>{
            SendMessageAction(MessageInput.text);
            HidePopup();
        });

        // Each quick-message button passes its zero-based index, so ChatMessage1 maps to 0
        // ("Thanks!!") and ChatMessage8 maps to 7 ("Yes").
        ChatMessage1.onClick.AddListener(()=>{
            SetTextOnMessage(0);
        });

        ChatMessage2.onClick.AddListener(()=>{
            SetTextOnMessage(1);
        });

        ChatMessage3.onClick.AddListener(()=>{
            SetTextOnMessage(2);
        });

        ChatMessage4.onClick.AddListener(()=>{
            SetTextOnMessage(3);
        });

        ChatMessage5.onClick.AddListener(()=>{
            SetTextOnMessage(4);
        });

        ChatMessage6.onClick.AddListener(()=>{
            SetTextOnMessage(5);
        });

        ChatMessage7.onClick.AddListener(()=>{
            SetTextOnMessage(6);
        });

        ChatMessage8.onClick.AddListener(()=>{
            SetTextOnMessage(7);
        });


    }

    public void HidePopup()
    {
            gameObject.SetActive(false);
            this.PostNotification(PopupHandler.CLOSE_OVERLAY);
    }

    public void SetTextOnMessage(int position)
    {
        // A phrase replaces any typed text rather than adding to it. Positions outside 0 to 7
        // leave the input unchanged.
        if(position == 0)
        {
            MessageInput.text = "Thanks!!";
        }
        else if(position == 1)
        {
            MessageInput.text = "Hi All !";
        }
        else if(position == 2)
        {
            MessageInput.text = "it is you day Today";
        }
        else if(position == 3)
        {
            MessageInput.text = "Nice Game";
        }
        else if(position == 4)
        {
            MessageInput.text = "Play Fast";
        }
        else if(position == 5)
        {
            MessageInput.text = "Well Played";
        }
        else if(position == 6)
        {
            MessageInput.text = "Yehh!";
        }
        else if(position == 7)
        {
            MessageInput.text = "Yes";
        }
    }
}
