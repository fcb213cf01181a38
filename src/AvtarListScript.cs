/*
 * Builds a list of avatar cells under this object each time the GetAvtarList notification arrives
 * while it is enabled. Generatelist reads the avatars from PlayerConfig's common user data and
 * creates one CellPrefab per entry. It passes each entry to the cell's AvtarImageScript and wires
 * the cell's Button, then posts dataRecive, which BuyPopup listens for.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.Purchasing;
using JsonData;

using AssemblyCSharp;




public class AvtarListScript : MonoBehaviour
{

	public GameObject CellPrefab;
	public GameObject Content;

	int rowCount;
	int itemCount;

	int ContentHeight;

	JsonData.JsonUtils.AvtarPojo[] AvtarData;

	public const string GetAvtarList = "GetAvtarList";
	int columCount = 3;
	List<GameObject> list= new List<GameObject>();
	List<string> AvatarUrls= new List<string>();


	void OnEnable(){
		this.AddObserver (Generatelist, GetAvtarList);
	}

	void OnDisable(){

		this.RemoveObserver (Generatelist, GetAvtarList);

	}

	void Start(){

	}


	// Update is called once per frame
	void Update () {
	}



	public void Generatelist(object sender, object args)
	{ 

		// Cells from an earlier build are destroyed first, so repeated notifications don't stack
		// duplicates; Destroy takes effect at the end of the frame.
		if(list.Count>0){
				
			AvatarUrls.Clear();
			for(int i =0 ; i < list.Count;i++){
				GameObject go = list [i];
				Destroy (go);
			}
			list.Clear ();
		}


		JsonUtils.CommonUserData DataCollection = PlayerConfig.GetCommonUserData ();

		JsonData.JsonUtils.AvtarPojo[] Avatars = DataCollection.AvatarImage;

		for (int i = 0 ; i < Avatars.Length; i++) {
			AvatarUrls.Add (Avatars [i].Image);
		}
			

		itemCount = Avatars.Length;


		for (int i = 0; i < itemCount; i++)
		{
			GameObject inGameObj= Instantiate(CellPrefab);
			AddListenerToButton(inGameObj, Avatars[i]);
			// Passing false keeps the prefab's local layout instead of its world position.
			inGameObj.transform.SetParent(this.gameObject.transform, false);
			AvtarImageScript cellScript = inGameObj.GetComponent<AvtarImageScript> ();
			cellScript.SetDetailOfOffer(Avatars[i]);
			list.Add (inGameObj);

		}

		NotificationExtensions.PostNotification(this, "dataRecive");

	}


	public  void AddListenerToButton (GameObject obj, JsonData.JsonUtils.AvtarPojo data){

		// The lambda captures this call's data parameter, so each button posts its own avatar with
		// UpdateImage.
		obj.GetComponent<Button> ().onClick.AddListener (() => {OnClickedButton(data);});
	}

	void OnClickedButton (JsonData.JsonUtils.AvtarPojo data)
	{
		NotificationExtensions.PostNotification (this, "UpdateImage",data);

	}

	public void OnItemClikResponse(int Possition){

		Debug.Log ("Click position= " + Possition);

	}

}
