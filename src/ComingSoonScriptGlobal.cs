/*
 * Points several menu buttons at one coming-soon popup. Statics, EarnChip and PlayVariation each
 * show the popup with its background layer, and OK hides both.
 */
#region NameSpace
using UnityEngine;
using UnityEngine.UI;
#endregion

public class ComingSoonScriptGlobal : MonoBehaviour 
{
	#region Field
	public Button LeaderBoard;
	public Button Statics;
	public Button Specialoffer;
	public Button EarnChip;
	public Button PrivateTable;
	public Button PlayVariation;
	public Button OK;
	public GameObject ComingsoonPopup,BGlayer;
	#endregion

	#region Method

	// Use this for initialization
	void Start () 
	{
	
		OK.onClick.AddListener (delegate {

			ComingsoonPopup.SetActive(false);
			BGlayer.SetActive(false);
		});
		// These buttons are optional, and an unassigned one is skipped. OK must be assigned.
		if (Statics != null) {
			
			Statics.onClick.AddListener (delegate {
			
				ComingsoonPopup.SetActive(true);
				BGlayer.SetActive(true);
			});
		}
		if (EarnChip != null) {
			
			EarnChip.onClick.AddListener (delegate {
				
				ComingsoonPopup.SetActive(true);
				BGlayer.SetActive(true);
			});
		}
		if (PlayVariation!=null){
			
			PlayVariation.onClick.AddListener (delegate {
				
				ComingsoonPopup.SetActive(true);
				BGlayer.SetActive(true);
			});
		}
	}
	#endregion
}
