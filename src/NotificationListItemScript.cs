/*
 * Fills a list row's text from one inbox message.
 */
using UnityEngine;
using UnityEngine.UI;


public class NotificationListItemScript : MonoBehaviour {
	public Text Message;
	// Use this for initialization
	void Start () {
	
	}
	public void SetDetailOfOffer(JsonData.JsonUtils.InboxData inboxData,int Possition){
		// Index 0 shows as "1. " plus the message.
		Message.text = ((Possition+1) + ". ") + inboxData.Msg;
	}
}
