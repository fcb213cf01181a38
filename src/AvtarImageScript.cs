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



	/// <summary>
	/// The highlight shows only when this avatar's URL exactly equals the player's current
	/// ProfilePicUrl. The image then loads.
	/// </summary>
	public void SetDetailOfOffer(JsonUtils.AvtarPojo plane){
		
		PlayerDataModel PlayerInfo = PlayerConfig.GetPlayerData ();
		if (PlayerInfo.ProfilePicUrl.Equals(plane.Image)){
			HightLight.SetActive (true);
		}else {
			HightLight.gameObject.SetActive (false);
		}
		StartCoroutine (CommonUtils.SetImageFromURL (plane.Image, AvtarImage, false, null));
	}

} // END CLASS
