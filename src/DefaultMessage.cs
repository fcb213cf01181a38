/*
 * Builds a list of preset chat messages from the cached common data, with one button cell per
 * non-empty message. It also resizes the Content rect to fit the list. Clicking a cell posts
 * ChatPopup.SEND_DEFAULT_MESSAGE with that message. Calling Generatelist again destroys the cells
 * it made before.
 */
using UnityEngine;
using System;
using JsonData;
using UnityEngine.UI;
using System.Collections.Generic;
using AssemblyCSharp;
public class DefaultMessage: MonoBehaviour {

	public GameObject CellPrefab;
	public GameObject Content;
	public const string GetNotificationList="GetNotificationList";
	
	
	
	int rowCount=0;
	int itemCount=0;
	int ContentHeight=0;
	int columCount=1;
	List<GameObject> list = new List<GameObject>();
	List<string> PurchageListlist = new List<string>();
	
	// Use this for initialization
	void Start () {
		Generatelist();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void SetMessageData()
	{

	}
	public void Generatelist()
	{
		// Common data must already be saved before this runs, because GetCommonData returns null
		// when nothing is stored.
		JsonUtils.CommonUserDataPojo commonData=PlayerConfig.GetCommonData();
		JsonUtils.ChattingMessage []MessageList=commonData.chatmessages;
		if(list.Count > 0)
		{
			PurchageListlist.Clear();
			for(int i = 0; i < list.Count; i++)
			{
				GameObject obj = list[i];
				Destroy(obj);                                
			}
		}
		itemCount=MessageList.Length;
		// Fewer than five messages keep a fixed height of 720. Otherwise each row is 130 tall: for
		// example, 8 messages give 8 rows and a height of 1040. Empty messages still count toward
		// this height even though they get no cell.
		if(itemCount<5)
		{
			ContentHeight=720;
		}
		else
		{
			rowCount=itemCount/columCount;
			ContentHeight=rowCount*130;
		}

		RectTransform contentrect = Content.GetComponent<RectTransform>();
		if(contentrect!=null)
		{
			contentrect.sizeDelta =  new Vector2(contentrect.rect.width,ContentHeight);
		}

		for (int i = 0; i <itemCount ; i++) 
		{
			if (!string.IsNullOrEmpty(MessageList[i].Message)){

				GameObject MessageCell = Instantiate(CellPrefab);
				AddListenerToButton(MessageCell,i,MessageList[i]);
				// Passing false keeps the prefab's local position, scale and rotation instead of
				// preserving its world placement.
				MessageCell.transform.SetParent(this.gameObject.transform,false);
				DefaultMessageText messageText = MessageCell.GetComponent<DefaultMessageText>();
				messageText.SetMessageText(MessageList[i],i);
				list.Add(MessageCell);
			}
		}
	}
	
	//Attach button listner to each button for game option.
	public void AddListenerToButton(GameObject obj,int possition,JsonUtils.ChattingMessage data)
	{
		// The lambda captures this call's position and data, so each button reports its own
		// message.
		obj.GetComponent<Button>().onClick.AddListener(() => {
			OnClickedButton(possition,data);
		});
	}
	
	//Action to be performed on click of each game option.
	private void OnClickedButton(int i,JsonUtils.ChattingMessage data)
	{
		this.PostNotification(ChatPopup.SEND_DEFAULT_MESSAGE,data);
	}
}
