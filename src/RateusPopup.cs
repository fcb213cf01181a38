using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Close and submit buttons have no listeners attached here.
/// </summary>
public class RateusPopup : MonoBehaviour {
	public Button btnClose;
	public Button btnSubmit;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
