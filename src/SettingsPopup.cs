/*
 * Runs the settings popup. Awake shows the logout button that fits a guest or Facebook account and
 * creates the Facebook controller. Start wires the buttons, sets the toggle icons and shows the
 * player ID. The sound, vibration and notification toggles each flip a stored 1 or 0 through
 * PlayerConfig and swap the button sprite. Login and logout call into the game controller, while
 * about and support hide this popup and post a notification for another popup.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using JsonData;
using Facebook;
using Facebook.MiniJSON;
using System;
using JsonFx.Json;
using AssemblyCSharp;

public class SettingsPopup : MonoBehaviour

{

	public Button btnClose;

	public Button btnFacebookSignIn;

	public Button btnFacebookLogOut;

	public Button btnGuestLogOut;

	public Button btnAboutUs;

	public Button btnRateus;

	public Button btnSupport;
    public Button btnSound;
    public Button btnVibrate;
    public Button btnNotification;

    public Button btnTC;



    public Text PlayerId;

    public Sprite sprite_On;
    public Sprite sprite_Off;

    public GameObject ProgressDialog;

    public const string LOG_OUT = "gamelogout";

    public FBController FBController;

 /// <summary>
 /// Assigned in Start; the Facebook login handler and both logout handlers go through it.
 /// </summary>
 private IGameController GameControllerInstance;
    public void ShowSettingPopup()
	{
		this.gameObject.SetActive(true);
	}



	private void Awake()

	{

		PlayerDataModel loginData = PlayerConfig.GetPlayerData ();

		// Exactly one of the two logout buttons is shown, chosen by the saved guest flag.
		if (Convert.ToBoolean (loginData.IsGuest)) {

			btnGuestLogOut.gameObject.SetActive (true);
			btnFacebookLogOut.gameObject.SetActive (false);

		} else {
			btnGuestLogOut.gameObject.SetActive (false);
			btnFacebookLogOut.gameObject.SetActive (true);
		}
		this.FBController = new FBController ();
		this.FBController.init ();

   	}
    public void HideSettingPopup() {
		this.gameObject.SetActive(false);
		// Closing posts HideMainOverlay, which both login callbacks also post after hiding the
		// popup.
		this.PostNotification("HideMainOverlay");
	}



	private void Start()

	{
        GameControllerInstance = GameController.Instance;


        btnClose.onClick.AddListener(HideSettingPopup);

		btnAboutUs.onClick.AddListener(ShowAboutPopup);

		btnSupport.onClick.AddListener(ShowSupportPopup);

		btnFacebookSignIn.onClick.AddListener(FacebookLogin);

		btnFacebookLogOut.onClick.AddListener(FacebookLogOut);

		btnGuestLogOut.onClick.AddListener(GuestLogOut);

        btnTC.onClick.AddListener(delegate()
        {
        });
        CheckDefault();
        PlayerDataModel loginData = PlayerConfig.GetPlayerData();
        if (loginData != null && PlayerId != null) {
            // Shown only when both the saved player data and the text field exist.
            PlayerId.text = "Player ID = " + loginData.PlayerId;
        }
        btnSound.onClick.AddListener(() =>
        {
            SoundManager.instance.StartAudioClickSound();
            int value = PlayerConfig.GetSoundata();
            // A stored 1 means on, so a click while on shows sprite_Off, sets the tag to "1" and
            // saves 0; the reverse happens when the setting is off.
            if (value == 1)
            {
                btnSound.image.sprite = sprite_Off;
                btnSound.tag = "1";
                PlayerConfig.SaveSoundData(0);
            }
            else
            {
                btnSound.image.sprite = sprite_On;
                btnSound.tag = "0";
                PlayerConfig.SaveSoundData(1);
                // A second click sound plays after sound has been switched back on.
                SoundManager.instance.StartAudioClickSound();
                        
            }
        });
        btnVibrate.onClick.AddListener(() => {

           SoundManager.instance.StartAudioClickSound();
           
            int value = PlayerConfig.GetVibrationData();
            if (value == 1)
            {
                btnVibrate.image.sprite = sprite_Off;
                btnVibrate.tag = "1";
                PlayerConfig.SaveVibrationData(0);
            }
            else
            {
                btnVibrate.image.sprite = sprite_On;
                btnVibrate.tag = "0";
                PlayerConfig.SaveVibrationData(1);
                // Vibrates once, only when vibration is being turned on.
                SoundManager.instance.vibrate();
                
            }
        });
        btnNotification.onClick.AddListener(() => {

            SoundManager.instance.StartAudioClickSound();
            int value = PlayerConfig.GetNotificationdata();
            if (value == 1)
            {
                btnNotification.image.sprite = sprite_Off;
                btnNotification.tag = "1";
                PlayerConfig.SaveNotificationData(0);
            }
            else
            {
                btnNotification.image.sprite = sprite_On;
                btnNotification.tag = "0";
                PlayerConfig.SaveNotificationData(1);
                SoundManager.instance.StartAudioClickSound();
                        
            }
        });
        btnRateus.onClick.AddListener(delegate () {

            // Opens the platform's store page on Android or iOS; on any other platform the click
            // does nothing.
            if (Application.platform == RuntimePlatform.Android)
            {
                Application.OpenURL("market://details?id=com.lornevex.brcards");
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                Application.OpenURL("itms-apps://itunes.apple.com/us/app/latest-teenpatti/idAPP_STORE_ID?ls=1&mt=8");
            }
        });
	}



	// FacebookLogin

	public void FacebookLogin()
	{
		// The first callback receives the Facebook profile and friend IDs and passes them to the
		// game controller before closing. The second callback only closes the popup and posts the
		// same overlay notification.
		this.FBController.StartFacebookLogin (

			(string FacebookId,string UserName,string Email,string ProfilePic,string FacebookFriendsIds) =>
			{
                GameControllerInstance.FacebookLogin (FacebookId, UserName, Email, ProfilePic, FacebookFriendsIds);
				this.gameObject.SetActive(false);
				this.PostNotification("HideMainOverlay");
			}
			,
			() =>
			{
				this.gameObject.SetActive(false);
				this.PostNotification("HideMainOverlay");
			}
		);
	}



	// GuestLogOut

	public void GuestLogOut(){

		// Shows the progress dialog, then logs out with the saved user ID.
		ProgressDialog.SetActive (true);

		PlayerDataModel loginData = PlayerConfig.GetPlayerData ();

        GameControllerInstance.Game_Logout (loginData.UserID);



	}



	// FacebookLogOut

	public void FacebookLogOut(){

		Signout ();

	}



	public void Signout(){

		// Same as the guest logout, but signs out of Facebook through the controller first.
		ProgressDialog.SetActive (true);

		this.FBController.Facebooklogout ();


		PlayerDataModel loginData = PlayerConfig.GetPlayerData ();

        GameControllerInstance.Game_Logout (loginData.UserID);


	}



	void ShowAboutPopup(){
		SoundManager.instance.StartAudioClickSound();
		this.gameObject.SetActive(false);

		this.PostNotification("ShowAboutUsPopup");


	}

	void ShowSupportPopup(){
		this.gameObject.SetActive(false);

		this.PostNotification("ShowSupportUsPopup");


	}

    #region Extra
    /// <summary>
    /// Chooses starting icons from Resources sprites rather than from sprite_On and sprite_Off. It
    /// uses the same tag rule as the click handlers: tag "1" while the setting is off and "0" while
    /// it is on.
    /// </summary>
    public void CheckDefault()
    {
        int value = PlayerConfig.GetSoundata();
        if (value != 1)
        {
            btnSound.image.sprite = Resources.Load<Sprite>("notification1");
            btnSound.tag = "1";
        }
        else
        {
            btnSound.image.sprite = Resources.Load<Sprite>("notification2");
            btnSound.tag = "0";
        }

        int valueVibration = PlayerConfig.GetVibrationData();
        if (valueVibration != 1)
        {
            btnVibrate.image.sprite = Resources.Load<Sprite>("notification1");
            btnVibrate.tag = "1";
        }
        else
        {
            btnVibrate.image.sprite = Resources.Load<Sprite>("notification2");
            btnVibrate.tag = "0";
        }

    }
    #endregion
}
