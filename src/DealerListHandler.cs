/*
 * Fills the dealer picker with one prefab item per dealer sent by GameController. Enabling it
 * requests the list and shows a loading message. The reply, posted under
 * SET_ADD_DEALERI_IMAGE_LIST, replaces all earlier items. It then hides the message, or shows No
 * Data Found! when the list is empty.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using AssemblyCSharp;
using UnityEngine.Events;
using JsonData;
using static JsonData.JsonUtils;

public class DealerListHandler : MonoBehaviour {

	#region Field

	static DealerListHandler instance = null;

	/// <summary>
	/// The key's text is set_add_buddy_list, so any post under that string reaches SetDealerList,
	/// which requires a List&lt;DealerList&gt; payload.
	/// </summary>
	public const string SET_ADD_DEALERI_IMAGE_LIST  =   "set_add_buddy_list";

	public  GameObject DealerImagePrefeb;
	public  GameObject DealerImageParent;
	public  GameObject YesNoPopup;

	[HideInInspector] public YesNolPopupHandler yes_no_popuphandler;

	Dictionary<string, GameObject> DealerImageList = new Dictionary<string, GameObject>();
	#endregion

	#region Method

	public static DealerListHandler Instance {
		get {
			return instance;
		}
	}

	void OnEnable()
	{
		instance = this;

		// The coroutine runs only as far as its first yield now, so the request goes out a frame
		// later, after the observer below is added.
		StartCoroutine (GetDealerImageList ());
	
		this.AddObserver(SetDealerList, SET_ADD_DEALERI_IMAGE_LIST);
	}

	void OnDisable()
	{
		this.RemoveObserver(SetDealerList, SET_ADD_DEALERI_IMAGE_LIST);
	}


	/// <summary>
	/// Shows the dealer list.
	/// </summary>
	public void ShowAddBuddyList()
	{
		this.gameObject.SetActive (true);
	}

	/// <summary>
	/// Hides the dealer list.
	/// </summary>
	public void HideBuddyList()
	{
		this.gameObject.SetActive (false);
	}


	public void ClearInstantiatedItems ()
	{
		foreach (KeyValuePair<string, GameObject> pair in DealerImageList) {
			Destroy (pair.Value);
		}

		DealerImageList.Clear ();
	}

	IEnumerator GetDealerImageList ()
	{
		yield return null;

		PlayerDataModel PlayerData =  PlayerConfig.GetPlayerData ();

		GameController.Instance.GetDealerImageList ();

		this.PostNotification ("show_loading_message", "Please Wait Data Loading...");
	}

	public void SetDealerList (object sender,System.Object args)
	{

		ClearInstantiatedItems ();

		List<DealerList> dealerList = (List<DealerList>) args; 

		int i = 0;

		foreach (DealerList _DealerList in dealerList) 
		{
			GameObject item = Instantiate(DealerImagePrefeb);
			item.transform.SetParent(DealerImageParent.transform, false);

			item.GetComponent<DealerListItemHandler>().SetItemValue(_DealerList);

			// The index suffix keeps keys unique when dealer names repeat. For example, two
			// dealers named Gold become Gold_0 and Gold_1, so Add does not throw on a duplicate
			// key.
			DealerImageList.Add (_DealerList.dealername + "_" + i, item);
            i++;
        }

		// Looked up only here, so yes_no_popuphandler stays null until the first list arrives.
		yes_no_popuphandler = YesNoPopup.GetComponent<YesNolPopupHandler>();

		if (DealerImageList.Count > 0) {
			this.PostNotification ("hide_loading_message");
		} 
		else {
			this.PostNotification ("show_loading_message", "No Data Found!");

		}
	}

	#endregion
}
