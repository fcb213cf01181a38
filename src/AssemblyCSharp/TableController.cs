/*
 * Drives the table screen of the card game: it wires the action buttons to posted notifications,
 * shows and hides the panels and chat bubbles, keeps the chosen chaal amount and the pot total,
 * and runs the coroutine animations for the pot, rings, hammers, action text and side-show timers.
 * Other code reaches it through the static Instance set in Awake and calls its show, hide and set
 * methods as the game moves along. The chaal amount is stepped by the plus and minus buttons
 * within the limits given to ShowChaalAmountView, and that call must come first because both
 * buttons start disabled. The pot text is set by SetPotChipsValue or UpdatePotValue, and
 * AnimateTextSet ends on the value UpdatePotValue stored. The three ring objects made in Awake are
 * shared by AllRings and DiagonalYelloTranslate, so running both at once moves the same objects.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace AssemblyCSharp
{
    public class TableController : MonoBehaviour
    {
        /// <summary>
        /// Notification names this controller posts when the player acts, when a side-show timer
        /// runs out, or when the hammer is pressed. The chaal notification also carries the current
        /// chaal amount as a string.
        /// </summary>
        public const string CHAAL_BUTTON_CLICK = "TableController.ChaalButtonClick";
        public const string PACK_BUTTON_CLICK = "TableController.PackButtonClick";
        public const string SHOW_BUTTON_CLICK = "TableController.ShowButtonClick";
        public const string SIDE_SHOW_ACCEPT = "TableController.SideShowAccept";
        public const string SIDE_SHOW_REJECT = "TableController.SideshowReject";
        public const string SIDE_SHOW_TIME_UP = "TableController.SideShowTimeUp";
        public const string HAMMER_CLICK = "TableController.HammerClick";

        /// <summary>
        /// Numeric pot total. AnimateTextSet counts up from it, and AnimatePot prints it on the
        /// moving copy of the pot. SetPotChipsValue, AnimateTextSet and Reset write it.
        /// </summary>
        private decimal TableChipsValue;

        /// <summary>
        /// Singleton handle, assigned in Awake. If a second controller wakes, it replaces the
        /// first.
        /// </summary>
        public static TableController Instance;

        public LoginOverlay Overlay;
        public Text TableChips;
        public Text TableName;
        public Button ExitOkButton;
        public ChatView ChatView0;
        public ChatView ChatView1;
        public ChatView ChatView2;
        public ChatView ChatView3;
        public ChatView ChatView4;
        public ChatView ChatView5;
        public ChatView ChatView6;
        public ChatView DealerMessageView;
        public GameObject FooterView;
        public GameObject GameLimitView;
        public Text MaxBlindText;
        public Text MaxChaalText;
        public Text BootAmountText;
        public Text MaxPotText;
        public Button PackButton;
        public Button ChaalButton;
        public Text ChaalButtonText;
        public GameObject ChaalAmountView;
        public Button PlusAmountButton;
        public Button MinusAmountButton;
        public Text ChaalAmountText;
        public Button ShowButton;
        public Text ShowButtonText;
        public ImageCheck ImageCheckChaal;
        public ImageCheck ImageCheckPack;
        public ImageCheck ImageCheckShow;
        public Button ChatButton;
        public Image HukumCard;
        public GameObject HukumCard_Border;
        public GameObject NextGameWaitMessageGuest;
        public GameObject SideShowToView;
        public Button SideAccept;
        public Button SideShowReject;
        public Image SideShowToProgress;
        public GameObject SideShowFromView;
        public Image SideShowFromProgress;
        public Button HammerViewButton;
        public Text HammerCountText;
        public PotPanel PotPanel;
        public GameObject AnimPotPanel;
        public GameObject InvitePanel;
        public Text InviteNumberText;
        public Button InviteButton;
        public GameObject NextGameMessage;
        public GameObject SideShowRingPrefab;
        public Sprite PlusSprite;
        public Sprite MinusSprite;
        public Sprite PlusSpriteGrey;
        public Sprite MinusSpriteGrey;

        /// <summary>
        /// Limits and current value of the chaal stepper. They are set by ShowChaalAmountView,
        /// changed by the plus and minus handlers, and read by GetCurrentChaal and the chaal click.
        /// </summary>
        private decimal MaxChaalAmount;
        private decimal MinChaalAmount;
        private decimal CurrentChaalAmount;
        /// <summary>
        /// How much the last plus click was cut back to stay at the maximum. It lets the next minus
        /// click undo that exact step instead of halving, and it is zero after any uncut step.
        /// </summary>
        private decimal ChaalDiffrence;
        /// <summary>
        /// When true, the minus click handler returns at once. The grey minus sprite is set
        /// together with it.
        /// </summary>
        private bool MinClickDisable;

        public NativeShare nativeShare;

        [Header("GamePlay Table Design")]
        public Image Game_Background;
        public Image Game_Table;
        public Image Game_Delear;
        public Image Game_Delear_BackgroundEffect;
        public PlayerController[] PlayersList;
        public Button ButtonDealerChange;
        public Button ButtonDealerTip;
        public GameObject PlayerActionText;

        /// <summary>
        /// Pot value string saved by UpdatePotValue. AnimateTextSet reads it at the end, so it has
        /// to be set before that coroutine finishes.
        /// </summary>
        private string UpdatedPotValue;
        /// <summary>
        /// Three ring objects created from SideShowRingPrefab in Awake. They are reused by every
        /// ring animation.
        /// </summary>
        private GameObject[] Rings = new GameObject[3];
        /// <summary>
        /// Starts true, so the plus button does nothing until ShowChaalAmountView works out whether
        /// the current amount is below the maximum.
        /// </summary>
        private bool MaxClickDisable = true;

        public static int TimeOutCount = 0;

        /// <summary>
        /// Sets Instance first, so code run from here on can reach the controller. Then it wires
        /// the buttons, creates the ring objects and picks the table art. GamePlayTableDesign reads
        /// GameController.Instance, so that must already exist when this runs.
        /// </summary>
        private void Awake()
        {
            Instance = this;
            init();
            for (int i = 0; i < Rings.Length; i++)
            {
                // Instantiate is called without a parent, so the rings sit at the scene root until
                // a ring animation re-parents them.
                GameObject ring = Instantiate<GameObject>(SideShowRingPrefab);
                Rings[i] = ring;
            }
            GamePlayTableDesign();
        }

        private void init()
        {
            InviteButton.onClick.AddListener(InviteForPrivateTable);

            // When the auto-chaal checkbox is visible, a click only toggles that pre-selection and
            // sends nothing. Otherwise it posts the chaal notification with the current amount.
            ChaalButton.onClick.AddListener(() =>
            {
                if (ImageCheckChaal.GetVisibility())
                {
                    ImageCheckChaal.CheckClicked();
                    // Auto-chaal and auto-pack rule each other out. Checking one clears the other
                    // if both end up checked.
                    if (ImageCheckPack.IsChecked() && ImageCheckChaal.IsChecked())
                    {
                        ImageCheckPack.CheckClicked();
                    }
                }
                else
                {
                    NotificationExtensions.PostNotification(this, CHAAL_BUTTON_CLICK, CurrentChaalAmount.ToString());
                }
            });

            // Same pattern as chaal. A visible auto-pack checkbox turns the click into a toggle,
            // and unchecks auto-chaal if both are set. Otherwise the click posts the pack
            // notification.
            PackButton.onClick.AddListener(() =>
            {
                if (ImageCheckPack.GetVisibility())
                {
                    ImageCheckPack.CheckClicked();
                    if (ImageCheckPack.IsChecked() && ImageCheckChaal.IsChecked())
                    {
                        ImageCheckChaal.CheckClicked();
                    }
                }
                else
                {
                    NotificationExtensions.PostNotification(this, PACK_BUTTON_CLICK);
                }
            });

            // A visible auto-show checkbox turns the click into a toggle. Otherwise it posts the
            // show notification, whether the button reads Show or Side Show.
            ShowButton.onClick.AddListener(() =>
            {
                if (ImageCheckShow.GetVisibility())
                {
                    ImageCheckShow.CheckClicked();
                }
                else
                {
                    NotificationExtensions.PostNotification(this, SHOW_BUTTON_CLICK);
                }
            });

            SideAccept.onClick.AddListener(() =>
            {
                SoundManager.instance.StartAudioSideShowAcDcSound();
                NotificationExtensions.PostNotification(this, SIDE_SHOW_ACCEPT);
            });

            SideShowReject.onClick.AddListener(() =>
            {
                SoundManager.instance.StartAudioSideShowAcDcSound();
                NotificationExtensions.PostNotification(this, SIDE_SHOW_REJECT);
            });

            HammerViewButton.onClick.AddListener(() =>
            {
                NotificationExtensions.PostNotification(this, HAMMER_CLICK);
            });

            // Doubles the chaal amount, capped at the maximum. Example with current 100 and max
            // 300: the first click gives 200 with no difference stored. The next click would give
            // 400, so it is capped at 300, ChaalDiffrence becomes 100, and plus is greyed out.
            PlusAmountButton.onClick.AddListener(() =>
            {
                if (MaxClickDisable)
                {
                    return;
                }
                SoundManager.instance.StartAudioClickSound();
                decimal current = CurrentChaalAmount;
                decimal max = MaxChaalAmount;
                decimal doubled = current * 2m;
                if (doubled > max)
                {
                    // Stores how far the doubled value was cut back, so OnMinusAmountClick can
                    // return to the exact previous amount.
                    ChaalDiffrence = max - current;
                    doubled = max;
                }
                else
                {
                    ChaalDiffrence = 0m;
                }
                CurrentChaalAmount = doubled;
                ChaalAmountText.text = CommonUtils.getCoinsInWord(CurrentChaalAmount);
                if (CurrentChaalAmount == MaxChaalAmount)
                {
                    MaxClickDisable = true;
                    PlusAmountButton.GetComponent<Image>().sprite = PlusSpriteGrey;
                }
                // Any amount above the minimum makes minus usable again.
                if (CurrentChaalAmount > MinChaalAmount)
                {
                    MinClickDisable = false;
                    MinusAmountButton.GetComponent<Image>().sprite = MinusSprite;
                }
            });

            MinusAmountButton.onClick.AddListener(OnMinusAmountClick);
        }

        public void ShowRings()
        {
            foreach (GameObject ring in Rings)
            {
                ring.SetActive(true);
            }
        }

        public void HideRings()
        {
            foreach (GameObject ring in Rings)
            {
                ring.SetActive(false);
            }
        }

        public void ShowProgress()
        {
            Overlay.ShowProgres();
        }

        public void HideProgress()
        {
            Overlay.HideProgress();
        }

        /// <summary>
        /// Sets the table title from the game type. Types not listed fall back to the room name
        /// from GameController.
        /// </summary>
        public void ShowGameMode()
        {
            switch (GameController.Instance.TypeOfGame)
            {
                case GameType.QuickPlay_TABLE:
                    TableName.text = "QuickPlay";
                    break;
                case GameType.NOLIMIT5000:
                    TableName.text = "N-5000";
                    break;
                case GameType.NOLIMIT50000:
                    TableName.text = "N-50000";
                    break;
                case GameType.NOLIMIT500000:
                    TableName.text = "N-500000";
                    break;
                case GameType.PRIVATE_TABLE:
                    TableName.text = "Private Table";
                    break;
                default:
                    TableName.text = GameController.Instance.RoomName;
                    break;
            }
        }

        public void ShowNextGameMessage()
        {
            NextGameMessage.SetActive(true);
        }

        public void ShowGameMessage(string message)
        {
            NextGameMessage.GetComponent<Text>().text = message;
            NextGameMessage.SetActive(true);
        }

        public void HideNextGameMessage()
        {
            NextGameMessage.SetActive(false);
        }

        /// <summary>
        /// Shows the footer and hides the chat, pack, chaal, chaal-amount and show controls, so a
        /// turn's controls have to be shown again afterwards.
        /// </summary>
        public void ShowFooterview()
        {
            FooterView.SetActive(true);
            HideChatButton();
            HidePackButton();
            HideGameLimitView();
            HideChaalButton();
            HideChaalAmountView();
            HideShowButton();
        }

        public void HideFooterView()
        {
            FooterView.SetActive(false);
        }

        public void HideChatViews()
        {
            ChatView0.Hide();
            ChatView1.Hide();
            ChatView2.Hide();
            ChatView3.Hide();
            ChatView4.Hide();
            ChatView5.Hide();
            ChatView6.Hide();
        }

        public void HideDealerMessageView()
        {
            DealerMessageView.Hide();
        }

        public void ShowDealerMessageView(string Message)
        {
            DealerMessageView.Show(Message);
        }

        /// <summary>
        /// Seat positions 0 to 6 map to ChatView0 to ChatView6. Any other position is ignored
        /// without error.
        /// </summary>
        public void ShowMessage(int LocalPosition, string Message)
        {
            switch (LocalPosition)
            {
                case 0:
                    ChatView0.Show(Message);
                    break;
                case 1:
                    ChatView1.Show(Message);
                    break;
                case 2:
                    ChatView2.Show(Message);
                    break;
                case 3:
                    ChatView3.Show(Message);
                    break;
                case 4:
                    ChatView4.Show(Message);
                    break;
                case 5:
                    ChatView5.Show(Message);
                    break;
                case 6:
                    ChatView6.Show(Message);
                    break;
            }
        }

        /// <summary>
        /// Same seat mapping as ShowMessage, but calls each view's private-message display.
        /// Positions outside 0 to 6 do nothing.
        /// </summary>
        public void ShowPrivateMessage(int LocalPosition, string Message)
        {
            Debug.Log("Done1");
            switch (LocalPosition)
            {
                case 0:
                    ChatView0.ShowPrivateMessage(Message);
                    break;
                case 1:
                    ChatView1.ShowPrivateMessage(Message);
                    break;
                case 2:
                    ChatView2.ShowPrivateMessage(Message);
                    break;
                case 3:
                    ChatView3.ShowPrivateMessage(Message);
                    break;
                case 4:
                    ChatView4.ShowPrivateMessage(Message);
                    break;
                case 5:
                    ChatView5.ShowPrivateMessage(Message);
                    break;
                case 6:
                    ChatView6.ShowPrivateMessage(Message);
                    break;
            }
        }

        /// <summary>
        /// A value of -1 for the chaal limit or the pot limit is shown as "No limit". A boot amount
        /// of zero is still shown, and only a log line marks it.
        /// </summary>
        public void ShowGameLimitView(decimal MaxBlindLimit, decimal MaxChaalLimit, long BootAmount, decimal MaxPot)
        {
            Debug.Log(StringLoggingExtensions.Colored("SET TABLE INFO:::::::::", Colors.green));
            GameLimitView.SetActive(true);
            if (MaxChaalLimit == -1m)
            {
                MaxChaalText.text = " No limit";
            }
            else
            {
                MaxChaalText.text = CommonUtils.getCoinsInWord(MaxChaalLimit);
            }
            if (MaxPot == -1m)
            {
                MaxPotText.text = "No limit";
            }
            else
            {
                MaxPotText.text = CommonUtils.getCoinsInWord(MaxPot);
            }
            MaxBlindText.text = CommonUtils.getCoinsInWord(MaxBlindLimit);
            BootAmountText.text = CommonUtils.getCoinsInWord(BootAmount);
            if (BootAmount == 0L)
            {
                Debug.Log("Invelid Boot Amount");
            }
        }

        public void HideGameLimitView()
        {
        }

        public void ShowChaalButton()
        {
            ChaalButton.gameObject.SetActive(true);
        }

        public void HideChaalButton()
        {
            ChaalButton.gameObject.SetActive(false);
        }

        public void ShowPackButton()
        {
            PackButton.gameObject.SetActive(true);
        }

        public void HidePackButton()
        {
            PackButton.gameObject.SetActive(false);
        }

        /// <summary>
        /// Only activates the chat button if it is inactive, so repeated calls do nothing more.
        /// </summary>
        public void ShowChatButton()
        {
            if (!ChatButton.gameObject.activeSelf)
            {
                ChatButton.gameObject.SetActive(true);
            }
        }

        public void HideChatButton()
        {
            ChatButton.gameObject.SetActive(false);
        }

        public void DisableChaalButton()
        {
            ChaalButton.interactable = false;
        }

        public void EnableChaalButton()
        {
            ChaalButton.interactable = true;
        }

        public void DisableShowButton()
        {
            ShowButton.interactable = false;
        }

        public void EnableShowButton()
        {
            ShowButton.interactable = true;
        }

        public void HideShowButton()
        {
            ShowButton.gameObject.SetActive(false);
        }

        /// <summary>
        /// Shows or hides both pre-select checkboxes together. While they are visible, the chaal
        /// and pack buttons act as toggles instead of sending actions.
        /// </summary>
        public void EnablePackChaalCheckbox()
        {
            ImageCheckChaal.ToggleVisibility(true);
            ImageCheckPack.ToggleVisibility(true);
        }

        public void DisablePackChaalCheckbox()
        {
            ImageCheckChaal.ToggleVisibility(false);
            ImageCheckPack.ToggleVisibility(false);
        }

        /// <summary>
        /// Resets the show checkbox before making it visible, so a pre-selection from before does
        /// not carry over.
        /// </summary>
        public void EnableShowCheckbox()
        {
            ImageCheckShow.ResetShow();
            ImageCheckShow.ToggleVisibility(true);
        }

        public void DisableShowCheckbox()
        {
            ImageCheckShow.ToggleVisibility(false);
        }

        public void DisableHammer()
        {
            HammerViewButton.interactable = false;
        }

        public void EnableHammer()
        {
            HammerViewButton.interactable = true;
        }

        /// <summary>
        /// One button serves both actions. Only the label changes, and the click sends the same
        /// show notification either way.
        /// </summary>
        public void ShowShowButton(bool SideShow)
        {
            if (SideShow)
            {
                ShowButtonText.text = "Side Show";
            }
            else
            {
                ShowButtonText.text = "Show";
            }
            ShowButton.gameObject.SetActive(true);
        }

        public void HideHukumCard()
        {
            HukumCard.gameObject.SetActive(false);
        }

        public void ShowHukumCard()
        {
            HukumCard.gameObject.SetActive(true);
        }

        /// <summary>
        /// Sets up the stepper. Each end is disabled when the current amount already equals it.
        /// Example: min 10, max 80, current 10 gives a grey minus and a usable plus. These flags
        /// must be set here before the plus and minus handlers do anything.
        /// </summary>
        public void ShowChaalAmountView(decimal MaxChal, decimal MinChaal, decimal CurrentChaal)
        {
            MaxChaalAmount = MaxChal;
            MinChaalAmount = MinChaal;
            CurrentChaalAmount = CurrentChaal;
            if (MinChaal == CurrentChaal)
            {
                MinusAmountButton.GetComponent<Image>().sprite = MinusSpriteGrey;
                MinClickDisable = true;
            }
            else
            {
                MinusAmountButton.GetComponent<Image>().sprite = MinusSprite;
                MinClickDisable = false;
            }
            if (MaxChal == CurrentChaal)
            {
                PlusAmountButton.GetComponent<Image>().sprite = PlusSpriteGrey;
                MaxClickDisable = true;
            }
            else
            {
                PlusAmountButton.GetComponent<Image>().sprite = PlusSprite;
                MaxClickDisable = false;
            }
            ChaalAmountText.text = CommonUtils.getCoinsInWord(CurrentChaalAmount);
            ChaalAmountView.gameObject.SetActive(true);
        }

        /// <summary>
        /// Shows the amount view with both steppers greyed and disabled, and leaves the stored
        /// amounts unchanged.
        /// </summary>
        public void ShowChaalAmountView()
        {
            MinusAmountButton.GetComponent<Image>().sprite = MinusSpriteGrey;
            MinClickDisable = true;
            PlusAmountButton.GetComponent<Image>().sprite = PlusSpriteGrey;
            MaxClickDisable = true;
            ChaalAmountView.gameObject.SetActive(true);
        }

        public void HideChaalAmountView()
        {
            ChaalAmountView.gameObject.SetActive(false);
        }

        public void ShowHammerView()
        {
            HammerViewButton.gameObject.SetActive(true);
            EnableHammer();
        }

        public void HideHammerView()
        {
            HammerViewButton.gameObject.SetActive(false);
        }

        public void HideInvitePannel()
        {
            InvitePanel.gameObject.SetActive(false);
        }

        public void ShowInvitePannel()
        {
            InvitePanel.gameObject.SetActive(true);
        }

        public void ShowSideShowTo()
        {
            SideShowToView.SetActive(true);
        }

        public void HideSideShowTo()
        {
            SideShowToView.SetActive(false);
        }

        public void ShowSideshowFrom()
        {
            SideShowFromView.SetActive(true);
        }

        public void HideSideShowFrom()
        {
            SideShowFromView.SetActive(false);
        }

        public void ShowNextGameGuestMessage()
        {
            NextGameWaitMessageGuest.SetActive(true);
        }

        public void HideNextGameGuestMessage()
        {
            NextGameWaitMessageGuest.SetActive(false);
        }

        public void ShowAnimPot()
        {
            AnimPotPanel.SetActive(true);
        }

        public void HideAnimPot()
        {
            AnimPotPanel.SetActive(false);
        }

        public void SetChaalButtonText(string Message)
        {
            ChaalButtonText.text = Message;
        }

        /// <summary>
        /// Loads the card sprite from Resources by number and also saves the number in
        /// PlayerConstants.HUKUM_CARD_NO, so other code can read which card is shown.
        /// </summary>
        public void SetHukumCardImage(int CardNumber)
        {
            HukumCard.sprite = Resources.Load<Sprite>("cards/c3_" + CardNumber.ToString());
            PlayerConstants.HUKUM_CARD_NO = CardNumber;
        }

        public void SetHammersValue(long HammerCount)
        {
            HammerCountText.text = HammerCount.ToString();
        }

        public void SetInviteCode(string inviteNumber)
        {
            InviteNumberText.text = inviteNumber;
        }

        public void SetWaitMessage(string message)
        {
            NextGameMessage.GetComponent<Text>().text = message;
        }

        /// <summary>
        /// Shows the pot and stores its numeric value. long.Parse throws on text that is not an
        /// integer, and null or empty input is ignored. The pot panel is only shown for a positive
        /// total and is never hidden here.
        /// </summary>
        public void SetPotChipsValue(string Chips)
        {
            if (!string.IsNullOrEmpty(Chips))
            {
                TableChips.text = CommonUtils.getCoinsInWord(long.Parse(Chips));
                TableChipsValue = Convert.ToInt64(Chips);
                if (TableChipsValue > 0m)
                {
                    PotPanel.ShowPot();
                }
            }
        }

        /// <summary>
        /// Changes only the shown text and the saved string. TableChipsValue stays as it was until
        /// AnimateTextSet finishes and reads the string.
        /// </summary>
        public void UpdatePotValue(string Chips)
        {
            if (!string.IsNullOrEmpty(Chips))
            {
                TableChips.text = CommonUtils.getCoinsInWord(long.Parse(Chips));
                UpdatedPotValue = Chips;
            }
        }

        /// <summary>
        /// Fills the bar from 0 to 1 in eleven steps, waiting one second after each, so the time-up
        /// notification is posted about eleven seconds after start. Stopping the coroutine earlier
        /// keeps it from being posted.
        /// </summary>
        public IEnumerator SideShowProgressTo()
        {
            for (int i = 0; i <= 10; i++)
            {
                SideShowToProgress.fillAmount = i / 10f;
                yield return new WaitForSeconds(1f);
            }
            NotificationExtensions.PostNotification(this, SIDE_SHOW_TIME_UP);
        }

        /// <summary>
        /// Same eleven-second fill as SideShowProgressTo, but it posts nothing when it ends.
        /// </summary>
        public IEnumerator SideShowProgressFrom()
        {
            for (int i = 0; i <= 10; i++)
            {
                SideShowFromProgress.fillAmount = i / 10f;
                yield return new WaitForSeconds(1f);
            }
        }

        /// <summary>
        /// Hides the real pot and moves a copy from the pot's position to Dest at 1000 units per
        /// second. It snaps to Dest once both x and y are within 2 units, then hides the copy. The
        /// pot panel is not shown again here.
        /// </summary>
        public IEnumerator AnimatePot(Vector3 Dest)
        {
            ShowAnimPot();
            PotPanel.HidePot();
            AnimPotPanel.transform.position = PotPanel.gameObject.transform.position;
            AnimPotPanel.GetComponent<PotPanelPlaceholder>().setPotValue(CommonUtils.getCoinsInWord(TableChipsValue));
            while (true)
            {
                AnimPotPanel.transform.position = Vector3.MoveTowards(AnimPotPanel.transform.position, Dest, Time.deltaTime * 1000f);
                yield return null;
                if (Math.Abs(AnimPotPanel.transform.position.x - Dest.x) <= 2f &&
                    Math.Abs(AnimPotPanel.transform.position.y - Dest.y) <= 2f)
                {
                    AnimPotPanel.transform.position = Dest;
                    break;
                }
            }
            HideAnimPot();
        }

        /// <summary>
        /// Counts the pot text up in ten per-frame steps of AddValue / 10. Example: AddValue 500
        /// gives steps of 50, the loop runs for i = 1, 51, …, 451, and the text rises by 500. With
        /// zero or negative AddValue the loop is skipped. In every case it ends on the value stored
        /// by UpdatePotValue.
        /// </summary>
        public IEnumerator AnimateTextSet(decimal AddValue, bool UpdateFromProperty = false)
        {
            decimal CurrentValue = TableChipsValue;
            decimal Total = CurrentValue;
            decimal incrementValue = AddValue / 10m;
            for (decimal i = 1m; i <= AddValue; i += incrementValue)
            {
                Total += incrementValue;
                TableChips.text = CommonUtils.getCoinsInWord(Total);
                yield return null;
            }
            TableChipsValue = Convert.ToDecimal(UpdatedPotValue);
            TableChips.text = CommonUtils.getCoinsInWord(TableChipsValue);
            SoundManager.instance.StartAudioTurnCoinSound();
        }

        /// <summary>
        /// Plays the three rings one after another, 0.1 seconds apart. The last ring's animation is
        /// awaited, so each pass ends when it arrives. With Infinite false it stops after Count
        /// passes, and Count 2 gives two passes. Otherwise it runs until stopped.
        /// </summary>
        public IEnumerator AllRings(GameObject SourceRing, GameObject TargetRing, bool Infinite = true, int Count = 2)
        {
            int j = 1;
            while (true)
            {
                for (int i = 0; i < Rings.Length; i++)
                {
                    if (i == Rings.Length - 1)
                    {
                        yield return StartCoroutine(RingAnim(Rings[i], SourceRing, TargetRing));
                    }
                    else
                    {
                        StartCoroutine(RingAnim(Rings[i], SourceRing, TargetRing));
                    }
                    yield return new WaitForSeconds(0.1f);
                }
                if (!Infinite && j == Count)
                {
                    break;
                }
                j++;
                yield return null;
            }
        }

        /// <summary>
        /// Places the ring on the source, taking its parent, scale and rotation, then moves it
        /// toward the target using elapsed seconds as the Lerp factor, so the trip takes about one
        /// second. It stops when the ring reaches the target or elapsed time rounds to 1.0, meaning
        /// from about 0.95 seconds, and then snaps to the target.
        /// </summary>
        private IEnumerator RingAnim(GameObject Object, GameObject SourceRing, GameObject TargetRing)
        {
            Vector3 Source3 = SourceRing.transform.position;
            Vector3 Target3 = TargetRing.transform.position;
            Object.transform.position = SourceRing.transform.position;
            Object.transform.parent = SourceRing.transform.parent;
            Object.transform.localScale = SourceRing.transform.localScale;
            Object.transform.localRotation = SourceRing.transform.localRotation;
            float StartTime = Time.time;
            while (true)
            {
                float t = Time.time - StartTime;
                Object.transform.position = Vector3.Lerp(Source3, Target3, t);
                double TimeValue = Math.Round(t, 1);
                if (Object.transform.position == Target3 || TimeValue == 1d)
                {
                    Object.transform.position = Target3;
                    break;
                }
                yield return null;
            }
        }

        /// <summary>
        /// Moves the source hammer toward the target at 1000 units per second and snaps once within
        /// 2 units on x and y. Then it puts the source back where it started and hides it, and
        /// shows the target hammer in its place.
        /// </summary>
        public IEnumerator HammerAnim(GameObject SourceHammer, GameObject TargetHammer)
        {
            SourceHammer.SetActive(true);
            Vector3 IntialPosition = SourceHammer.transform.position;
            Vector3 target = TargetHammer.transform.position;
            while (true)
            {
                SourceHammer.transform.position = Vector3.MoveTowards(SourceHammer.transform.position, target, Time.deltaTime * 1000f);
                if (Math.Abs(SourceHammer.transform.position.x - target.x) <= 2f &&
                    Math.Abs(SourceHammer.transform.position.y - target.y) <= 2f)
                {
                    SourceHammer.transform.position = target;
                    break;
                }
                yield return null;
            }
            SourceHammer.transform.position = IntialPosition;
            SourceHammer.SetActive(false);
            TargetHammer.SetActive(true);
        }

        /// <summary>
        /// Each pass starts three ring moves with different opacity and spin, then waits about 0.5
        /// seconds in total. With infinite false the loop runs while count &lt;= ringsCount, so it
        /// makes ringsCount + 1 passes. The default 0 gives one pass.
        /// </summary>
        public IEnumerator DiagonalYelloTranslate(GameObject source, GameObject target, bool infinite = true, int ringsCount = 0)
        {
            int count = 0;
            while (infinite || count <= ringsCount)
            {
                StartCoroutine(moveBorderDiagonal(Rings[0], source, target, 1f, 0f));
                yield return new WaitForSeconds(0.0531f);
                StartCoroutine(moveBorderDiagonal(Rings[1], source, target, 0.9f, 10f));
                yield return new WaitForSeconds(0.0531f);
                StartCoroutine(moveBorderDiagonal(Rings[2], source, target, 0.5f, 20f));
                yield return new WaitForSeconds(0.4f);
                count++;
            }
        }

        /// <summary>
        /// Moves one ring from source to target over 0.4 seconds, since rate is 1 / 0.4 = 2.5 per
        /// second. It re-reads both positions every frame, so it follows objects that are moving,
        /// and it spins the ring by -angle degrees each frame.
        /// </summary>
        private IEnumerator moveBorderDiagonal(GameObject ring, GameObject source, GameObject target, float alpha, float angle)
        {
            Transform targetTransfer = target.transform;
            ring.transform.position = source.transform.position;
            ring.transform.rotation = source.transform.rotation;
            // SetParent with false keeps the local values rather than the world position. The
            // position set above is then replaced by the Lerp on the first frame.
            ring.transform.SetParent(gameObject.transform, false);
            Color color = ring.GetComponent<Image>().color;
            color.a = alpha;
            ring.GetComponent<Image>().color = color;
            float time = 0.4f;
            float i = 0f;
            float rate = 1f / time;
            while (i < 1f)
            {
                i += Time.deltaTime * rate;
                ring.transform.position = Vector3.Lerp(source.transform.position, targetTransfer.position, i);
                ring.transform.Rotate(0f, 0f, -angle);
                yield return null;
            }
            if (angle == 0f)
            {
                yield return new WaitForSeconds(0.1131f);
            }
        }

        /// <summary>
        /// Waits two seconds, then starts a scale tween and deactivates the text in the same frame.
        /// </summary>
        public IEnumerator HidePlayerActionMessageAnimation()
        {
            yield return new WaitForSeconds(2f);
            PlayerActionText.transform.DOScale(0.5f, 1f);
            PlayerActionText.SetActive(false);
        }

        /// <summary>
        /// Shows a loading text, then posts the lobby exit notification. The scene change is
        /// handled by whatever receives it.
        /// </summary>
        public void BackToLobby()
        {
            Overlay.ShowLoadingText("Back To Lobby...");
            NotificationExtensions.PostNotification(this, "MenuPopup.Exit_Lobby");
        }

        public void LoadGameMenuScene()
        {
            SceneManager.LoadScene("choose_scene");
        }

        /// <summary>
        /// Clears the chaal amount and the pot to zero in both data and text, then removes any
        /// per-player turn-state components.
        /// </summary>
        public void Reset()
        {
            ChaalAmountText.text = "0";
            CurrentChaalAmount = 0m;
            TableChips.text = "0";
            TableChipsValue = 0m;
            ResetComponents();
        }

        /// <summary>
        /// Removes each of the six player turn-state components if it is on this object. Unity's
        /// Destroy takes effect at the end of the frame, so they can still be found until then.
        /// </summary>
        public void ResetComponents()
        {
            Player1TurnState turnState1 = GetComponent<Player1TurnState>();
            if (turnState1 != null)
            {
                Destroy(turnState1);
            }
            Player2TurnState turnState2 = GetComponent<Player2TurnState>();
            if (turnState2 != null)
            {
                Destroy(turnState2);
            }
            Player3TurnState turnState3 = GetComponent<Player3TurnState>();
            if (turnState3 != null)
            {
                Destroy(turnState3);
            }
            Player4TurnState turnState4 = GetComponent<Player4TurnState>();
            if (turnState4 != null)
            {
                Destroy(turnState4);
            }
            Player5TurnState turnState5 = GetComponent<Player5TurnState>();
            if (turnState5 != null)
            {
                Destroy(turnState5);
            }
            Player6TurnState turnState6 = GetComponent<Player6TurnState>();
            if (turnState6 != null)
            {
                Destroy(turnState6);
            }
        }

        /// <summary>
        /// The chaal and pack checkboxes use Reset, while the show checkbox uses ResetShow, the
        /// same call EnableShowCheckbox makes.
        /// </summary>
        public void ResetCheckboxs()
        {
            ImageCheckChaal.Reset();
            ImageCheckPack.Reset();
            ImageCheckShow.ResetShow();
        }

        public decimal GetCurrentChaal()
        {
            return CurrentChaalAmount;
        }

        /// <summary>
        /// Takes the invite code from the text shown on screen, not from stored data, so
        /// SetInviteCode must run first.
        /// </summary>
        public void InviteForPrivateTable()
        {
            string inviteCode = InviteNumberText.text;
            string shareText = "Waiting for you to join my table on Latest TeenPatti, The Best Teen Patti Game.Use my Code " + inviteCode;
            nativeShare.ShareScreenshotWithText(shareText);
        }

        /// <summary>
        /// The three IsAuto methods report the checkbox states. Other code can read these when a
        /// turn starts and act for the player.
        /// </summary>
        public bool IsAutoChaal()
        {
            return ImageCheckChaal.IsChecked();
        }

        public bool IsAutoPack()
        {
            return ImageCheckPack.IsChecked();
        }

        public bool IsAutoShow()
        {
            return ImageCheckShow.IsChecked();
        }

        /// <summary>
        /// Has the same effect as pressing the side-show accept button: it plays the sound and
        /// posts the accept notification.
        /// </summary>
        public void Check()
        {
            SoundManager.instance.StartAudioSideShowAcDcSound();
            NotificationExtensions.PostNotification(this, SIDE_SHOW_ACCEPT);
        }

        /// <summary>
        /// Chooses the background, table, dealer and dealer-light sprites by game type. The three
        /// table-style types load the same art with a black frame and white text, and quick play
        /// gets a white frame with black text. The default case sets no player frame and leaves
        /// dealerEffect null, so the light sprite is cleared.
        /// </summary>
        public void GamePlayTableDesign()
        {
            Sprite background = null;
            Sprite table = null;
            Sprite dealer = null;
            Sprite dealerEffect = null;
            Sprite playerFrame = null;
            switch (GameController.Instance.TypeOfGame)
            {
                case GameType.QuickPlay_TABLE:
                    background = Resources.Load<Sprite>("game_play_design/background_quickplay");
                    table = Resources.Load<Sprite>("game_play_design/table_quickplay");
                    dealer = Resources.Load<Sprite>("game_play_design/dealer_quickplay");
                    Game_Delear_BackgroundEffect.gameObject.SetActive(false);
                    playerFrame = Resources.Load<Sprite>("game_play_design/Player/profile-frame-white_2");
                    SetPlayerPanelBackground(playerFrame, Color.black);
                    break;
                case GameType.RENRADEX_TABLE_NORMAL:
                    background = Resources.Load<Sprite>("game_play_design/background_play_on_table");
                    table = Resources.Load<Sprite>("game_play_design/table_play_on_table");
                    dealer = Resources.Load<Sprite>("game_play_design/dealer_play_on_table");
                    dealerEffect = Resources.Load<Sprite>("game_play_design/background_playontable_light");
                    Game_Delear_BackgroundEffect.gameObject.SetActive(true);
                    playerFrame = Resources.Load<Sprite>("game_play_design/Player/Photo-frame-black");
                    SetPlayerPanelBackground(playerFrame, Color.white);
                    break;
                case GameType.HUKUM:
                    background = Resources.Load<Sprite>("game_play_design/background_play_on_table");
                    table = Resources.Load<Sprite>("game_play_design/table_play_on_table");
                    dealer = Resources.Load<Sprite>("game_play_design/dealer_play_on_table");
                    dealerEffect = Resources.Load<Sprite>("game_play_design/background_playontable_light");
                    Game_Delear_BackgroundEffect.gameObject.SetActive(true);
                    playerFrame = Resources.Load<Sprite>("game_play_design/Player/Photo-frame-black");
                    SetPlayerPanelBackground(playerFrame, Color.white);
                    break;
                case GameType.PRIVATE_TABLE:
                    background = Resources.Load<Sprite>("game_play_design/background_play_on_table");
                    table = Resources.Load<Sprite>("game_play_design/table_play_on_table");
                    dealer = Resources.Load<Sprite>("game_play_design/dealer_play_on_table");
                    dealerEffect = Resources.Load<Sprite>("game_play_design/background_playontable_light");
                    if (Game_Delear_BackgroundEffect != null)
                    {
                        Game_Delear_BackgroundEffect.gameObject.SetActive(true);
                    }
                    playerFrame = Resources.Load<Sprite>("game_play_design/Player/Photo-frame-black");
                    SetPlayerPanelBackground(playerFrame, Color.white);
                    break;
                default:
                    background = Resources.Load<Sprite>("game_play_design/background_quickplay");
                    table = Resources.Load<Sprite>("game_play_design/table_quickplay");
                    dealer = Resources.Load<Sprite>("game_play_design/dealer_quickplay");
                    Game_Delear_BackgroundEffect.gameObject.SetActive(false);
                    break;
            }
            Game_Background.sprite = background;
            Game_Table.sprite = table;
            Game_Delear.sprite = dealer;
            Game_Delear_BackgroundEffect.sprite = dealerEffect;
        }

        /// <summary>
        /// Applies the frame sprite and text colour to every seat, and calls ShowInvite on every
        /// seat except the local player's.
        /// </summary>
        public void SetPlayerPanelBackground(Sprite PlayerBackgroundSprite, Color FontColor)
        {
            foreach (PlayerController player in PlayersList)
            {
                player.Game_PlayerPanel.sprite = PlayerBackgroundSprite;
                player.PlayerName.color = FontColor;
                player.PlayerScore.color = FontColor;
                if (player is MyPlayerController)
                {
                    continue;
                }
                player.ShowInvite();
            }
        }

        /// <summary>
        /// Null or empty URLs are ignored. Otherwise the dealer image is loaded from the URL in a
        /// coroutine and replaces the sprite chosen by GamePlayTableDesign.
        /// </summary>
        public void DealerChangeOnSuccess(string DealerUrl)
        {
            if (!string.IsNullOrEmpty(DealerUrl))
            {
                Debug.Log("DealerChangeOnSuccess");
                StartCoroutine(CommonUtils.SetImageFromURL(DealerUrl, Game_Delear, false, null));
            }
        }

        /// <summary>
        /// Places the text at the source's x and y, with z set to 0. It then tweens the text to the
        /// hukum card over one second while scaling it to 1.5, and hides it after two seconds.
        /// </summary>
        public void PlayPlayerActionMessageAnimation(Transform Source, string PlayerActionMessage)
        {
            Transform hukumTransform = HukumCard.transform;
            PlayerActionText.SetActive(true);
            PlayerActionText.GetComponent<Text>().text = PlayerActionMessage;
            PlayerActionText.transform.position = new Vector3(Source.position.x, Source.position.y);
            PlayerActionText.transform.DOMove(hukumTransform.position, 1f, false);
            PlayerActionText.transform.DOScale(1.5f, 1f);
            StartCoroutine(HidePlayerActionMessageAnimation());
        }

        /// <summary>
        /// Reverses a plus step. If the last plus was capped, it subtracts the stored difference,
        /// for example 300 - 100 = 200. Otherwise it halves, for example 200 becomes 100. Reaching
        /// the minimum exactly greys out minus, and any value below the maximum makes plus usable
        /// again.
        /// </summary>
        private void OnMinusAmountClick()
        {
            decimal newAmount = 0m;
            if (MinClickDisable)
            {
                return;
            }
            SoundManager.instance.StartAudioClickSound();
            decimal current = CurrentChaalAmount;
            if (ChaalDiffrence > 0m)
            {
                current -= ChaalDiffrence;
                newAmount = current;
                ChaalDiffrence = 0m;
            }
            else
            {
                newAmount = current / 2m;
            }
            CurrentChaalAmount = newAmount;
            ChaalAmountText.text = CommonUtils.getCoinsInWord(CurrentChaalAmount);
            if (CurrentChaalAmount == MinChaalAmount)
            {
                MinClickDisable = true;
                MinusAmountButton.GetComponent<Image>().sprite = MinusSpriteGrey;
            }
            if (CurrentChaalAmount < MaxChaalAmount)
            {
                MaxClickDisable = false;
                PlusAmountButton.GetComponent<Image>().sprite = PlusSprite;
            }
        }
    }
}
