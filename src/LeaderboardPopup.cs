using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using AssemblyCSharp;
using JsonData;

/// <summary>
/// The leaderboard popup's parts that the lobby switches between the global and weekly boards. Each time it
/// is shown it asks for getleaderboard; the reply's players become rows: the global board's under
/// LedaerboardObject, last week's contest winners under WeeklyObject when the weekly board was chosen
/// (GameConstants.LEADERBOARD_TYPE, set before the popup is shown, or by its Weekly and Global tabs).
/// </summary>
public class LeaderboardPopup : MonoBehaviour
{
	public const string SET_LEADERBOARD = "set_leaderboard";

	public GameObject WeeklyObject;
	public GameObject CurrentWeekObject;
	public GameObject LedaerboardObject;
	public Button WeeklyContest;
	public Button FriendsButton;
	public Button GlobalButton;
	public Sprite left_Pink;
	public Sprite right_Pink;
	public Sprite Blue;
	public Sprite Pink;
	public Sprite right_blue;
	public GameObject CellPrefab;

	List<GameObject> Rows = new List<GameObject> ();

	void Start ()
	{
		// The tabs ask again for the board they name.
		WeeklyContest.onClick.AddListener (() => ShowBoard (GameConstants.LEADERBOARD_WEEKLY));
		GlobalButton.onClick.AddListener (() => ShowBoard (GameConstants.LEADERBOARD_FRIENDLIST));
	}

	void ShowBoard (int Type)
	{
		GameConstants.LEADERBOARD_TYPE = Type;
		GameController.Instance.GetLeaderBoard ();
	}

	void OnEnable ()
	{
		this.AddObserver (SetLeaderBoard, SET_LEADERBOARD);
		GameController.Instance.GetLeaderBoard ();
	}

	void OnDisable ()
	{
		this.RemoveObserver (SetLeaderBoard, SET_LEADERBOARD);
	}

	void SetLeaderBoard (object sender, object args)
	{
		JsonUtils.LeaderBoard Board = (JsonUtils.LeaderBoard)args;
		foreach (GameObject Row in Rows) {
			Destroy (Row);
		}
		Rows.Clear ();
		bool Weekly = GameConstants.LEADERBOARD_TYPE == GameConstants.LEADERBOARD_WEEKLY;
		WeeklyObject.SetActive (Weekly);
		CurrentWeekObject.SetActive (Weekly);
		LedaerboardObject.SetActive (!Weekly);
		if (Weekly) {
			foreach (JsonUtils.LastWeeklyContest Winner in Board.LastWeekContestWinner) {
				JsonUtils.ScoreBoard Score = new JsonUtils.ScoreBoard ();
				Score.SNo = Winner.WinningPosition;
				Score.Name = Winner.Name;
				Score.Points = Winner.WinningCoin;
				Score.ProfilePic = Winner.Pic;
				Score.IsOnline = Winner.IsOnline;
				AddRow (Score, WeeklyObject);
			}
		} else {
			foreach (JsonUtils.ScoreBoard Score in Board.GlobalLeader) {
				AddRow (Score, LedaerboardObject);
			}
		}
	}

	void AddRow (JsonUtils.ScoreBoard Score, GameObject Parent)
	{
		GameObject Row = Instantiate (CellPrefab);
		Row.transform.SetParent (Parent.transform, false);
		Row.GetComponent<LeaderBoardCellDataSet> ().SetGlobalData (Score);
		Rows.Add (Row);
	}
}
