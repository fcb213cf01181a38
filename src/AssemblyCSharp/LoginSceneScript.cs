/*
 * Runs the login screen. It sends username/password login, sign-up and Facebook login to the game
 * controller, but the two form paths first check their fields and otherwise show an error for ten
 * seconds. One coroutine keeps retrying the network connection: it starts in Start and restarts on
 * app resume and on server disconnect. A second coroutine requests common data until the
 * "SignUpBenefit" notification sets isDefaultData and fills in the benefit text. When login
 * succeeds, progress is hidden and "choose_scene" is loaded.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace AssemblyCSharp
{
    public class LoginSceneScript : BaseScene
    {
        /// <summary>
        /// Awake runs before Start, so the Facebook controller exists and is initialised before any
        /// button listener can reach FacebookLogin.
        /// </summary>
        private void Awake()
        {
            this.FBController = new FBController();
            this.FBController.init();
        }

        /// <summary>
        /// The names match the public constants below, and each handler receives the notification
        /// payload as its second argument.
        /// </summary>
        private void OnEnable()
        {
            this.AddObserver(new Action<object, object>(this.GetSignupBenefit), "SignUpBenefit");
            this.AddObserver(new Action<object, object>(this.UserAlreadyLogin), "Alreadylogin");
            this.AddObserver(new Action<object, object>(this.UserAlreadyExists), "AlreadyExists");
        }

        /// <summary>
        /// Mirrors OnEnable, using the same three names and the same handler methods.
        /// </summary>
        private void OnDisable()
        {
            this.RemoveObserver(new Action<object, object>(this.GetSignupBenefit), "SignUpBenefit");
            this.RemoveObserver(new Action<object, object>(this.UserAlreadyLogin), "Alreadylogin");
            this.RemoveObserver(new Action<object, object>(this.UserAlreadyExists), "AlreadyExists");
        }

        private void Start()
        {
            // The screen stays on while the scene is open.
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
            // Clears the label where UserAlreadyLogin writes its message.
            this.MessageText.text = string.Empty;
            this.GameControllerInstance = GameController.Instance;
            // The scene is handed to the controller before either button handler below can send a
            // request through it.
            this.GameControllerInstance.AttachScene(this);
            // Keeps polling until GetSignupBenefit sets isDefaultData.
            base.StartCoroutine(this.GetBonus());
            this.Login.onClick.AddListener(delegate()
            {
                string userName = this.LogInUsername.text;
                string password = this.LogInPassWord.text;
                string eventname = "LoginUser";
                // The flag is cleared before validation, so it is reset even when the input is
                // rejected.
                GameConstants.IsLoginWithFacebook = false;
                // On a false result, ValidateUserData has already stored the reason in
                // ErrorMessage, which the else branch displays.
                if (this.ValidateUserData(true, userName, password, null, null, null))
                {
                    SoundManager.instance.StartAudioClickSound();
                    this.ChooseSIgnup.Hidepoup();
                    this.OverlayInstance.ShowProgres();
                    this.GameControllerInstance.UserLogin(password, eventname, userName);
                }
                else
                {
                    base.StartCoroutine(this.ShowMessage(this.ErrorText_Login, LoginSceneScript.ErrorMessage));
                }
            });
            this.Signup.onClick.AddListener(delegate()
            {
                // Values are copied into fields so that FullName can be built from them, for
                // example "Ann" and "Lee" give "Ann Lee".
                this.FirstName = this.FirstNameText.text;
                this.Lastname = this.LastnameText.text;
                this.Email = this.EmailText.text;
                this.UserName = this.UserNameText.text;
                this.PassWord = this.PassWordText.text;
                if (this.ValidateUserData(false, this.UserName, this.PassWord, this.FirstName, this.Lastname, this.Email))
                {
                    this.FullName = this.FirstName + " " + this.Lastname;
                    string eventname = "CreateProfile";
                    SoundManager.instance.StartAudioClickSound();
                    this.ChooseSIgnup.Hidepoup();
                    this.OverlayInstance.ShowProgres();
                    // Sign-up goes through GuestLogin with the event name "CreateProfile".
                    this.GameControllerInstance.GuestLogin(this.FullName, this.FirstName, this.Lastname, this.Email, this.PassWord, eventname, this.UserName);
                }
                else
                {
                    base.StartCoroutine(this.ShowMessage(this.ErrorText_SignUp, LoginSceneScript.ErrorMessage));
                }
            });
            this.FacebookLoginButton.onClick.AddListener(new UnityAction(this.FacebookLogin));
            // Starts the first connection check as soon as the buttons are wired.
            this.CheckForConnection();
        }

        /// <summary>
        /// Returns true only when every field that the mode needs is non-empty. Otherwise it stores
        /// the first failing reason in the static ErrorMessage. For example, a login with "bob" and
        /// an empty password gives "Please Enter Password!" and false. A string of spaces passes,
        /// because only null or empty is checked.
        /// </summary>
        private bool ValidateUserData(bool IsLogin, string UserName = null, string PassWord = null, string FirstName = null, string LastName = null, string Email = null)
        {
            bool result = false;
            if (IsLogin)
            {
                if (string.IsNullOrEmpty(UserName) && string.IsNullOrEmpty(PassWord))
                {
                    LoginSceneScript.ErrorMessage = "Please Enter UserName & Password!";
                    result = false;
                }
                else if (string.IsNullOrEmpty(UserName))
                {
                    LoginSceneScript.ErrorMessage = "Please Enter UserName!";
                    result = false;
                }
                else if (string.IsNullOrEmpty(PassWord))
                {
                    LoginSceneScript.ErrorMessage = "Please Enter Password!";
                    result = false;
                }
                else
                {
                    result = true;
                }
            }
            else if (string.IsNullOrEmpty(FirstName) && string.IsNullOrEmpty(LastName) && string.IsNullOrEmpty(Email) && string.IsNullOrEmpty(UserName) && string.IsNullOrEmpty(PassWord))
            {
                LoginSceneScript.ErrorMessage = "Please Enter User Signup Data!";
                result = false;
            }
            else if (string.IsNullOrEmpty(FirstName))
            {
                LoginSceneScript.ErrorMessage = "Please Enter First Name!";
                result = false;
            }
            else if (string.IsNullOrEmpty(LastName))
            {
                LoginSceneScript.ErrorMessage = "Please Enter Last Name!";
                result = false;
            }
            else if (string.IsNullOrEmpty(Email))
            {
                LoginSceneScript.ErrorMessage = "Please Enter Email!";
                result = false;
            }
            else if (string.IsNullOrEmpty(UserName))
            {
                LoginSceneScript.ErrorMessage = "Please Enter UserName!";
                result = false;
            }
            else if (string.IsNullOrEmpty(PassWord))
            {
                LoginSceneScript.ErrorMessage = "Please Enter Password!";
                result = false;
            }
            else
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// The message stays visible for ten seconds of scaled game time. Each call runs its own
        /// coroutine, so an earlier call's timer can hide a newer message on the same label.
        /// </summary>
        private IEnumerator ShowMessage(Text MessageText, string Message)
        {
            MessageText.text = Message;
            MessageText.enabled = true;
            yield return new WaitForSeconds(10f);
            this.HideErrorMessage(MessageText);
            yield break;
        }

        private void HideErrorMessage(Text MessageText)
        {
            MessageText.text = null;
            MessageText.enabled = false;
        }

        /// <summary>
        /// A false IsPause means the app is resuming, so the connection loop is restarted.
        /// </summary>
        private void OnApplicationPause(bool IsPause)
        {
            if (!IsPause)
            {
                this.CheckForConnection();
            }
        }

        private void OnDestroy()
        {
        }

        /// <summary>
        /// Plays the click sound, then starts the Facebook flow. On success, the callback already
        /// holds the id, name, email, picture and friend ids. If the SDK still reports a session,
        /// it is logged out first. The callback then shows progress, sets IsLoginWithFacebook and
        /// forwards the data to the controller. The failure callback does nothing, so no progress
        /// is shown.
        /// </summary>
        public void FacebookLogin()
        {
            SoundManager.instance.StartAudioClickSound();
            this.FBController.StartFacebookLogin(delegate(string FacebookId, string UserName, string Email, string ProfilePic, string FacebookFriendsIds)
            {
                if (Facebook.Unity.FB.IsLoggedIn)
                {
                    this.FBController.Facebooklogout();
                }
                this.OverlayInstance.ShowProgres();
                GameConstants.IsLoginWithFacebook = true;
                this.GameControllerInstance.FacebookLogin(FacebookId, UserName, Email, ProfilePic, FacebookFriendsIds);
            }, delegate
            {
            });
        }

        /// <summary>
        /// Stopping the stored coroutine before starting a new one keeps at most one reconnect loop
        /// from this method running.
        /// </summary>
        private void CheckForConnection()
        {
            if (this.ReconnectCoroutine != null)
            {
                base.StopCoroutine(this.ReconnectCoroutine);
            }
            this.ReconnectCoroutine = base.StartCoroutine(this.ReconnectPhoton());
        }

        /// <summary>
        /// Waits one frame, then shows the overlay and calls Reconnect every ten seconds until the
        /// connection is ready. If it is already ready, the overlay is shown and hidden in the same
        /// frame.
        /// </summary>
        public IEnumerator ReconnectPhoton()
        {
            yield return null;
            this.OverlayInstance.ShowProgress("Reconnecting to server....");
            while (!PhotonNetwork.connectedAndReady)
            {
                PhotonNetwork.Reconnect();
                yield return new WaitForSeconds(10f);
            }
            this.OverlayInstance.HideProgress();
            yield break;
        }

        private IEnumerator LoadNextScene()
        {
            // Loading text is shown before LoadScene is called and hidden one second later.
            this.OverlayInstance.ShowLoadingText("Loading Lobby...");
            SceneManager.LoadScene("choose_scene");
            yield return new WaitForSeconds(1f);
            this.OverlayInstance.HideLoadingText();
            yield break;
        }

        public override void ServerConnected()
        {
        }

        /// <summary>
        /// Each disconnect restarts the reconnect loop through CheckForConnection, which replaces
        /// any loop already running.
        /// </summary>
        public override void ServerDisconnected()
        {
            this.CheckForConnection();
        }

        /// <summary>
        /// Hides the progress overlay and starts LoadNextScene.
        /// </summary>
        public override void LoginSuccessfully()
        {
            this.OverlayInstance.HideProgress();
            base.StartCoroutine(this.LoadNextScene());
        }

        /// <summary>
        /// Setting isDefaultData also ends the GetBonus loop on its next check.
        /// </summary>
        public void GetSignupBenefit(object sender, object args)
        {
            this.isDefaultData = true;
            this.SetDefaultData();
        }

        /// <summary>
        /// Builds the label from the first sign-up benefit's FacebookPoint, passed through
        /// CommonUtils.FormatScore, so the array needs at least one entry. The null check lets the
        /// method run without a benefit label assigned.
        /// </summary>
        public void SetDefaultData()
        {
            JsonData.JsonUtils.CommonUserDataPojo commonData = PlayerConfig.GetCommonData();
            JsonData.JsonUtils.SignUpBenefit[] signupbenefit = commonData.signupbenefit;
            string text = "Get " + CommonUtils.FormatScore(signupbenefit[0].FacebookPoint) + " Chips reward";
            if (this.BenefitText != null)
            {
                this.BenefitText.text = text;
            }
        }

        /// <summary>
        /// Checks once per frame while isDefaultData is false. When connected, it requests common
        /// data and then waits five seconds before the next check. When not connected, it tries
        /// again on the next frame.
        /// </summary>
        public IEnumerator GetBonus()
        {
            yield return null;
            while (!this.isDefaultData)
            {
                if (PhotonNetwork.connectedAndReady)
                {
                    GameController.Instance.GetCommonData();
                    yield return new WaitForSeconds(5f);
                }
                yield return null;
            }
            yield break;
        }

        /// <summary>
        /// The payload is cast to UserPojo. Progress is hidden in every case, but LogoutMsg is
        /// shown only when AlreadyPlaying is set.
        /// </summary>
        public void UserAlreadyLogin(object sender, object args)
        {
            this.OverlayInstance.HideProgress();
            JsonData.JsonUtils.UserPojo userPojo = (JsonData.JsonUtils.UserPojo)args;
            if (userPojo.AlreadyPlaying)
            {
                this.MessageText.text = userPojo.LogoutMsg;
            }
        }

        /// <summary>
        /// The popup is swapped for the alert in every case. The error text is set only when
        /// UserNameAlready equals "true" exactly, a case-sensitive string comparison.
        /// </summary>
        public void UserAlreadyExists(object sender, object args)
        {
            this.ChooseSIgnup.Hidepoup();
            this.AlertPopup.SetActive(true);
            this.OverlayInstance.HideProgress();
            JsonData.JsonUtils.UserPojo userPojo = (JsonData.JsonUtils.UserPojo)args;
            if (userPojo.UserNameAlready.Equals("true"))
            {
                this.TextError.text = userPojo.UserNameAlreadyMsg;
            }
        }

        public const string SignUpBenefit = "SignUpBenefit";

        public const string GetChatMessage = "GetChatMessage";

        public const string Alreadylogin = "Alreadylogin";

        public const string USER_ALREADY_EXIST = "AlreadyExists";

        public GameObject AlertPopup;

        public Button GuestLoginButton;

        public Button FacebookLoginButton;

        public LoginOverlay OverlayInstance;

        public Button Signup;

        public Button Login;

        public FBController FBController;

        public Text BenefitText;

        public Text MessageText;

        public Text TextError;

        public InputField FirstNameText;

        public InputField LastnameText;

        public InputField UserNameText;

        public InputField PassWordText;

        public InputField EmailText;

        public InputField LogInUsername;

        public InputField LogInPassWord;

        /// <summary>
        /// Set only by GetSignupBenefit, and read by GetBonus as its stop condition.
        /// </summary>
        public bool isDefaultData;

        [HideInInspector]
        private string FullName;

        [HideInInspector]
        private string FirstName;

        [HideInInspector]
        private string Lastname;

        [HideInInspector]
        private string UserName;

        [HideInInspector]
        private string PassWord;

        [HideInInspector]
        private string Email;

        /// <summary>
        /// Assigned in Start from GameController.Instance and used by every login path.
        /// </summary>
        private IGameController GameControllerInstance;

        /// <summary>
        /// Handle to the running reconnect loop, so that CheckForConnection can stop it.
        /// </summary>
        private Coroutine ReconnectCoroutine;

        public GlobalTeenpattidemo ChooseSIgnup;

        public Image BackGroundImage;

        public Text ErrorText_SignUp;

        public Text ErrorText_Login;

        /// <summary>
        /// Static and shared across instances. ValidateUserData writes it and the button handlers
        /// read it right after the call.
        /// </summary>
        private static string ErrorMessage;

        private static FBController.FacebookFailureDelegate FacebookFailureCallback;
    }
}
