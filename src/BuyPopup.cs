/*
 * Popup that switches between coin and diamond purchase panels. Generatelist runs on the
 * AllBUYDATA notification: it stores the plan, unlocks the tab buttons and re-posts the plan as
 * GetBuyList. The tab buttons re-post the plan after swapping panels, and the dataRecive
 * notification hides the status text.
 */
using UnityEngine;
using UnityEngine.UI;

using JsonData;
using AssemblyCSharp;


public class BuyPopup : MonoBehaviour
{

	public const string dataRecive="dataRecive";
	public GameObject CoinListPanel;
	public GameObject DiamondListPanel;
	public Button CoinBtn;
	public Button DiamondBtn;
	/// <summary>
	/// The constant's value is AllBUYDATA, not GetBuyList, so the GetBuyList notifications posted
	/// in this class don't re-enter Generatelist.
	/// </summary>
	public const string GetBuyList ="AllBUYDATA";
	bool IAP=false;
	public Button btnClose;
	public Text text;
	JsonUtils.PlanPurchagePojo IapPlan;
	// Use this for initialization
	void Start () {
		btnClose.onClick.AddListener (()=>HideBuyPopup());

		CoinListPanel.SetActive (true);
		DiamondListPanel.SetActive (false);
		CoinBtn.onClick.AddListener (()=> 
			{
				// Until a plan has arrived, clicks on either tab are ignored and the coin panel
				// set in Start stays shown.
				if(IAP){
					CoinListPanel.SetActive (true);
					DiamondListPanel.SetActive (false);
					NotificationExtensions.PostNotification(this, "GetBuyList",IapPlan);
				}
			}
		);
		DiamondBtn.onClick.AddListener (()=> 
			{
				if(IAP){
					
					CoinListPanel.SetActive (false);
					DiamondListPanel.SetActive (true);
					NotificationExtensions.PostNotification(this, "GetBuyList",IapPlan);
				}
			}

		);

	}

	void OnEnable(){
		this.AddObserver (DataGet, dataRecive);
		this.AddObserver (Generatelist, GetBuyList);
	}

	void OnDisable(){
		this.RemoveObserver (DataGet, dataRecive);
		this.RemoveObserver (Generatelist, GetBuyList);
	}



	public void Generatelist(object sender, object args)
	{ 
		IAP = true;
		// args must be a PlanPurchagePojo; any other type makes this cast throw.
		IapPlan = (JsonUtils.PlanPurchagePojo)args;
		NotificationExtensions.PostNotification(this, "GetBuyList",IapPlan);
	}

	public void ShowSettingPopup(){
		gameObject.SetActive(true);
	}
	
	public void HideBuyPopup(){
		gameObject.SetActive(false);
		NotificationExtensions.PostNotification(this, "HideMainOverlay");
	}

	// Update is called once per frame
	void Update () {
	}

	public void DataGet(object sender,object args){
	    text.gameObject.SetActive (false);
	}
}
