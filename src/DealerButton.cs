/*
 * Shows a progress indicator while a dealer change is pending: a DEALER_CHANGE_REQUEST post turns
 * it on and DEALER_CHANGE_SUCCESS turns it off. ChangeDealer resets the dealer tip amount to 10
 * and opens the dealer list popup.
 */
#region NameSpace
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using JsonData;
using AssemblyCSharp;

#endregion

public class DealerButton : MonoBehaviour 
{
	#region Field

	public const string DEALER_CHANGE_REQUEST = "dealer_change_request";
	public const string DEALER_CHANGE_SUCCESS = "dealer_change_success";

	public GameObject Progress;
	public ProgressLoader ProgressLoader;

    public Image Game_Delear;

    public PopupHandler PopHandlerInstance;

	#endregion

	#region Method

	void OnEnable()
	{
		this.AddObserver(DealerChangeRequest, DEALER_CHANGE_REQUEST);
		this.AddObserver(DealerChangeOnSuccess, DEALER_CHANGE_SUCCESS);
	}

	void OnDisable()
	{
		this.RemoveObserver(DealerChangeRequest, DEALER_CHANGE_REQUEST);
		this.RemoveObserver(DealerChangeOnSuccess, DEALER_CHANGE_SUCCESS);
	}

	void Start () 
	{
	
	}

    public void ChangeDealer()
    {

        DealerTipButton.DealerTipAmount = 10;

        PopHandlerInstance.ShowDealerListPopup();
    }

	public void DealerChangeRequest (object sender,System.Object args)
	{
		RunProgress (true);
	}

	public void DealerChangeOnSuccess (object sender,System.Object args)
	{
		RunProgress(false);
	}

	public void RunProgress (bool IsEnable)
	{
		// Showing activates the holder before starting the loader. Hiding stops the loader before
		// deactivating the holder.
		if (IsEnable) {
			Progress.SetActive (true);
			ProgressLoader.Show ();
		} else {
			ProgressLoader.Hide ();
			Progress.SetActive (false);
		}
	}

	#endregion
}
