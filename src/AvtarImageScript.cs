/*
 * Displays one avatar choice: its image is loaded by coroutine from the avatar's URL, and the
 * highlight is shown only when that URL equals the current player's profile picture URL.
 */
using UnityEngine;
using AssemblyCSharp;
using UnityEngine.UI;
using JsonData;

public class AvtarImageScript : MonoBehaviour {
	public Image AvtarImage;
	public GameObject HightLight;


	// Use this for initialization
	void Start () {
		
	}



	public void SetDetailOfOffer(JsonUtils.AvtarPojo avatar){
		
		PlayerDataModel PlayerInfo = PlayerConfig.GetPlayerData ();
		if (PlayerInfo.ProfilePicUrl.Equals(avatar.Image)){
			HightLight.SetActive (true);
		}else {
			HightLight.gameObject.SetActive (false);
		}
		StartCoroutine (CommonUtils.SetImageFromURL (avatar.Image, AvtarImage, false, null));
	}

} // END CLASS
