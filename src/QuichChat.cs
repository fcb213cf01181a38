/*
 * Quick-chat popup that posts a typed message, or one of eight preset phrases, as SEND_MESSAGE and
 * then hides itself and posts CLOSE_OVERLAY. Preset buttons fill the input field and send at once
 * through GetMessageFromInputField, so every send path shares its empty check and the clearing of
 * the field. While enabled, it also forwards SEND_DEFAULT_MESSAGE payloads as SEND_MESSAGE.
 */
using UnityEngine;
using UnityEngine.UI;

using AssemblyCSharp;

public class QuichChat : MonoBehaviour {
	
	public Button CloseButton;

	public static readonly string SEND_MESSAGE="ChatPopUp.SendMessage";
	public static readonly string SEND_DEFAULT_MESSAGE="ChatPopUp.SendDefaultMessage";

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




	void OnEnable(){
		this.AddObserver(SendDefaultMessage, SEND_DEFAULT_MESSAGE);
	}


	void OnDisable(){
		this.RemoveObserver(SendDefaultMessage, SEND_DEFAULT_MESSAGE);
	}


	void Start () {
		CloseButton.onClick.AddListener(()=>HidePopup());
		SendMessageButton.onClick.AddListener(()=>GetMessageFromInputField());

		// Each lambda passes a fixed index that SetTextOnMessage maps to a phrase; ChatMessage1 is
		// index 0.
		ChatMessage1.onClick.AddListener(()=>SetTextOnMessage(0));
		ChatMessage2.onClick.AddListener(()=>SetTextOnMessage(1));
		ChatMessage3.onClick.AddListener(()=>SetTextOnMessage(2));
		ChatMessage4.onClick.AddListener(()=>SetTextOnMessage(3));
		ChatMessage5.onClick.AddListener(()=>SetTextOnMessage(4));
		ChatMessage6.onClick.AddListener(()=>SetTextOnMessage(5));
		ChatMessage7.onClick.AddListener(()=>SetTextOnMessage(6));
		ChatMessage8.onClick.AddListener(()=>SetTextOnMessage(7));

	}

	// Update is called once per frame
	void Update () {
	}


	public void HidePopup(){
		gameObject.SetActive(false);
		NotificationExtensions.PostNotification(this, PopupHandler.CLOSE_OVERLAY);

	}

	public void GetMessageFromInputField(){
		// Appending an empty string turns a null text into an empty one, so a null or empty input
		// posts nothing and the popup stays open.
		string msg = MessageInput.text +"";
		if(!string.IsNullOrEmpty(msg)){

			NotificationExtensions.PostNotification(this, SEND_MESSAGE, msg);
			MessageInput.text = string.Empty;	
			HidePopup();
		}
	}

	public void SetTextOnMessage(int position){


		// For example, position 4 sets "Play Fast" and sends it; an index outside 0 to 7 sends
		// whatever the field already holds.
		if (position == 0) {
			MessageInput.text = "Thanks!!";
		} else if (position == 1) {
			MessageInput.text = "Hi All !";
		} else if (position == 2) {
			MessageInput.text = "it is you day Today";
		} else if (position == 3) {
			MessageInput.text = "Nice Game";
		} else if (position == 4) {
			MessageInput.text = "Play Fast";
		} else if (position == 5) {
			MessageInput.text = "Well Played";
		} else if (position == 6) {
			MessageInput.text = "Yehh!";
		} else if (position == 7) {
			MessageInput.text = "Yes";
		}
		GetMessageFromInputField ();
	}

	public void SendDefaultMessage(object sender, object args){

		// args must be a ChattingMessage; only its Message text is forwarded.
		JsonData.JsonUtils.ChattingMessage ChatMessage = (JsonData.JsonUtils.ChattingMessage)args;
		NotificationExtensions.PostNotification(this, SEND_MESSAGE, ChatMessage.Message);
		HidePopup();

	}


}
