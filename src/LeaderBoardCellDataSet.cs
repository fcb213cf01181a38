/*
 * Binds one leaderboard row's texts, online indicator and avatar from a ScoreBoard entry. The info
 * and chat buttons only log a message.
 */
using UnityEngine;
using UnityEngine.UI;
using JsonData;
public class LeaderBoardCellDataSet : MonoBehaviour
{
	public Text S_No;
	public Text Name;
	public Text Coin;
	public Image profile;
	public Text Level;
	public GameObject IsOnlineImage;
	public GameObject IsOfflineImage;
	public Button ButtonInfo;
	public Button ButtonChat;

	// Use this for initialization
	void Start ()
	{
		ButtonInfo.onClick.AddListener (() => {
			Debug.Log ("Click On User Info Button!");
		});
		ButtonChat.onClick.AddListener (() => {
			Debug.Log ("Click On User Chat Button!");
		});
	}

	/// <summary>
	/// Sets the global data.
	/// </summary>
	/// <param name="Global">Global.</param>
	public void SetGlobalData (JsonUtils.ScoreBoard Global) {
		S_No.text = Global.SNo;
		Name.text = Global.Name;
		Coin.text = Global.Points;
		// No separator is added, so a level of 5 shows as Level5.
		Level.text = "Level" + Global.Level;
		if (Global.IsOnline == true) {
			IsOnlineImage.SetActive (true);
			IsOfflineImage.SetActive (false);
		} else {
			IsOnlineImage.SetActive (false);
			IsOfflineImage.SetActive (true);
		}
		// The avatar loads asynchronously on this component's coroutine, so the row must be active
		// when SetGlobalData is called.
		StartCoroutine (AssemblyCSharp.CommonUtils.SetImageFromURL (Global.ProfilePic, profile));
	}
}
