using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The leaderboard popup's parts that the lobby switches between the global and weekly boards.
/// </summary>
public class LeaderboardPopup : MonoBehaviour
{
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
}
