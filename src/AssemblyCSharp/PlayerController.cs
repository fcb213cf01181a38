/*
 * Drives one seat at the card table. It holds that seat's player state, such as chips, hammers,
 * the dealer flag, the cards and the seen or pack status, along with every on-screen piece of the
 * seat. SetData, RestorePlayer and DeSerializePlayer fill the fields and then refresh the name,
 * score, dealer mark, cards and state objects; SerlializePlayer packs the same fields back into a
 * record. Start registers the card-showing callbacks and captures the default avatar and
 * background angles, which ResetPlayerImage and ResetBackgroundImage later restore. Dealing, chaal
 * and tip flights, the turn countdown and the winner effects are coroutines that callers start,
 * and the countdown posts WAVE_ANIM_END when it runs out.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace AssemblyCSharp
{
	public class PlayerController : MonoBehaviour
	{
        /// <summary>
        /// Notification name that RunWaveAnim posts through
        /// NotificationExtensions.PostNotification, with this controller as sender, once its
        /// countdown reaches the end.
        /// </summary>
        public const string WAVE_ANIM_END = "PlayerController.WaveAnimEnd";

        public const string HideMainOverlay = "HideMainOverlay";

        public static float PlayerTurnAnimationTime;

        public static bool IsPlayerActive = false;

		public bool IsPlayer;

		[HideInInspector]
		public int PhotonID  = -1;

		[HideInInspector]
		public decimal Chips;

		[HideInInspector]
		public long Hammers;

		[HideInInspector]
		public string Name = "";

		[HideInInspector]
		public int GlobalPosition = -1;

		[HideInInspector]
		public bool IsLocalPlayer;

		[HideInInspector]
		public int LocalPosition = -1;

		[HideInInspector]
		public bool IsDealer;

		[HideInInspector]
		public int ChaalType = 0;

		[HideInInspector]
		public int PlayerType = -1;

		[HideInInspector]
		public Card[] Cards;

		[HideInInspector]
		public Card[] FinalCards;

		[HideInInspector]
		public decimal PreviousChaal = -1;

		[HideInInspector]
		public bool IsBot;

		[HideInInspector]
		public bool InBackground;

		[HideInInspector]
		public PlayerDataModel PlayerData;

		[HideInInspector]
		public bool CardShowRunning = false;

		public bool IsFirstTurn = true;

		/// <summary>
		/// Last profile picture URL loaded into PlayerImage; SetData compares against it so the
		/// same URL is not downloaded again.
		/// </summary>
		public string _ProfileImage;

		public string ProfileImage {
			get { return _ProfileImage; }
		}

		public string SetProfileImage {
			set {
				_ProfileImage = value;
			}
		}

		public GameObject TextW;

		public GameObject TextI;

		public GameObject TextN1;

		public GameObject TextN2;

		public GameObject TextE;

		public GameObject TextR;

		[Header ("Player Component")]
		public GameObject DummyPlayerPlace;

		public Text PlayerName;

		public Text PlayerScore;

		public Image DealerImage;

		public GameObject StateObject;

		public GameObject CardsPanel;

		public Transform sendGiftPos;

		public Transform reciverGiftPos;

		public GameObject WinnerSparkleImage;

		public GameObject WinnerWhiteStarImage;

		public List<Sprite> StarSprites;

		public GameObject DropChips;

		public List<Sprite> DropChipsSprite;

		public Image CardSource;

		public GameObject ChaalViewDest;

		public Image Card1;

		public Image Card2;

		public Image Card3;

		private Vector3 Card1Position;

		private Vector3 Card2Position;

		private Vector3 Card3Position;

		private Vector3 Card1Scale;

		private Vector3 Card2Scale;

		private Vector3 Card3Scale;

		public GameObject ChaalView;

		public Transform ChaalViewIntialPosition;

		public Text ChaalViewValue;

		public Image WaveView;

		public GameObject ShowView;

		public Button SeeCardButton;

		public GameObject CardSeenObject;

		public GameObject CardPackObject;

		public WinnerWheal WinnerWheal;

		public GameObject AnimPotDest;

		public Animator CardAnimator;

		public Image PlayerImage;

		/// <summary>
		/// Sprite PlayerImage had in Start, before any downloaded image replaced it;
		/// ResetPlayerImage puts it back.
		/// </summary>
		private Sprite DefaultPlayerSprite;

		public GameObject RingSource;

		public GameObject HammerObject;

		public ShowCardNoAnimation ShowAnimation;

		public ChaalAmountView ChaalAmountView;

		public GameObject BackgroundImage;

		/// <summary>
		/// Local Euler angles of BackgroundImage captured in Start, so that ResetBackgroundImage
		/// can undo the turning done by DaigonalRotateAnimation.
		/// </summary>
		Vector3 BackgroundImageTransform;


		public GameObject NamePlateImage;

		public GameObject SitherePanel;

		public Button Invite;

		[Header("GamePlay Table Design")]

		public Image Game_PlayerPanel;

		public GameObject Game_InvitePanel;

		public GameObject PlayerProfilePopup;

		[Header("Tip Controller")]

		public GameObject TipViewDest;


		/// <summary>
		/// Turn-timer fill colours: RunWaveAnim starts with Green and switches to Red at 70 percent
		/// of the countdown.
		/// </summary>
		public Color Green, Red;

		void Awake()
		{
			// Hides the sparkle before the first frame. It also registers a callback, so the
			// sparkle is hidden again whenever StarImageScript reports that its animation has
			// ended; PlayStarAnim shows it again.
			HideStarAnim ();

			WinnerSparkleImage.GetComponent<StarImageScript> ().SetAnimEndDelegate (delegate {
				HideStarAnim ();
			});
		}

		// Initialise the player component
		public virtual void Start ()
		{
			// Replaces any inspector-assigned gift positions by looking up children with these
			// exact names. ShowPlayerScore and HidePlayerScore use reciverGiftPos, so that child
			// must exist.
			sendGiftPos = transform.Find("Start Gift Pos");
			reciverGiftPos = transform.Find("gift (2)");

			DefaultPlayerSprite = PlayerImage.sprite;

			// Disables CardSeenObject's Button, so the seen marker does not react to clicks.
			CardSeenObject.GetComponent<Button> ().enabled = false;

			StopAnimation ();
			// Callback that ShowCardNoAnimation invokes to paint the face-up hand. Sprites are
			// loaded from Resources by the path "cards/{cardType}_{cardNumber}", so a card of type
			// 2 and number 11 maps to "cards/2_11".
			ShowAnimation.SetShowCardsDelegate (delegate {
				// In HUKUM games this scans Cards for a card of type 3 whose number equals
				// PlayerConstants.HUKUM_CARD_NO; if several match, the last one wins.
				string HukumCard = null;
                if(GameController.Instance.TypeOfGame == GameType.HUKUM){
                    foreach(Card C  in Cards){
                        if(C.cardType == 3 && (PlayerConstants.HUKUM_CARD_NO == C.cardNumber)){
                            HukumCard = "cards/"+C.cardType+"_"+C.cardNumber;
                        }
                    }
                }

				var C1 = "cards/"+Cards [0].cardType + "_" + Cards [0].cardNumber;
				var C2 = "cards/"+Cards [1].cardType + "_" + Cards [1].cardNumber;
				var C3 = "cards/"+Cards [2].cardType + "_" + Cards [2].cardNumber;

				// AK47_TABLE and HUKUM games show FinalCards instead of Cards. The exception is a
				// MyPlayerController with CardShowRunning set, which shows Cards once and clears
				// the flag; every other game type always shows Cards.
				if (GameController.Instance.TypeOfGame == GameType.AK47_TABLE  || GameController.Instance.TypeOfGame == GameType.HUKUM) {
					if (this is MyPlayerController) {
						if (CardShowRunning) {
							CardShowRunning = false;
						} else {
							C1 = "cards/"+FinalCards [0].cardType + "_" + FinalCards [0].cardNumber;
							C2 = "cards/"+FinalCards [1].cardType + "_" + FinalCards [1].cardNumber;
							C3 = "cards/"+FinalCards [2].cardType + "_" + FinalCards [2].cardNumber;
						}
					}
					else {
						C1 = "cards/"+FinalCards [0].cardType + "_" + FinalCards [0].cardNumber;
						C2 = "cards/"+FinalCards [1].cardType + "_" + FinalCards [1].cardNumber;
						C3 = "cards/"+FinalCards [2].cardType + "_" + FinalCards [2].cardNumber;
					}
				}
				VLog.d ("ShowCardWithNumber", "Card1", C1, "Card2", C2, "Card3", C3);
				Card1.sprite = Resources.Load<Sprite> (C1);
				Card2.sprite = Resources.Load<Sprite> (C2);
				Card3.sprite = Resources.Load<Sprite> (C3);

				// Drops any outline added by SetCardOuterLine, so the revealed cards are shown
				// plain.
				RemoveCardOuterLine (Card1.gameObject);
				RemoveCardOuterLine (Card2.gameObject);
				RemoveCardOuterLine (Card3.gameObject);

                // HukumCard comes from Cards, but C1 to C3 may come from FinalCards. The "c"
                // sprite is therefore used only when the same path appears among the shown slots;
                // for example "cards/3_x" becomes "cards/c3_x".
                if(!string.IsNullOrEmpty(HukumCard)){
                    VLog.d(GetType().Name.Colored(Colors.darkblue)+"::::::::HukumMatchCard:::::::::::::::::::::::::::"+HukumCard);
                    // Only the first matching slot gets the "cards/c" sprite of the card it
                    // shows.
                    if(C1.Equals(HukumCard)){
                        Card1.sprite = Resources.Load<Sprite> (C1.Replace ("cards/", "cards/c"));
                    }else if(C2.Equals(HukumCard)){
                        Card2.sprite = Resources.Load<Sprite> (C2.Replace ("cards/", "cards/c"));
                    }else if(C3.Equals(HukumCard)){
                        Card3.sprite = Resources.Load<Sprite>(C3.Replace ("cards/", "cards/c"));
                    }
                }

                VLog.d(GetType().Name.Colored(Colors.darkblue) + "::::::::Show Hukum Card::::::::::::::::::::!!!!!!");

			});
			// Joker version of the show callback. The first two slots show Cards[0] and Cards[1],
			// and the third slot always shows "cards/joker", whatever Cards[2] holds.
			ShowAnimation.SetShowCardsJokerDelegate (delegate {

				var C1 = "cards/"+Cards [0].cardType + "_" + Cards [0].cardNumber;
				var C2 = "cards/"+Cards [1].cardType + "_" + Cards [1].cardNumber;
				var C3 = "cards/joker";
				VLog.d ("ShowCardWithNumber", "Card1", C1, "Card2", C2, "Card3", C3);
				Card1.sprite = Resources.Load<Sprite> (C1);
				Card2.sprite = Resources.Load<Sprite> (C2);
				Card3.sprite = Resources.Load<Sprite> (C3);
			});

			BackgroundImageTransform = BackgroundImage.transform.localEulerAngles;
		}

		public void SetCardOuterLine(GameObject Card)
		{
			// Each call adds another Outline with a red 7-by-7 offset, while RemoveCardOuterLine
			// destroys only the one that GetComponent finds, so each call should be paired with
			// one removal.
			Card.AddComponent<Outline> ();
			Card.GetComponent<Outline> ().effectDistance = new Vector2 (7, 7);
			Card.GetComponent<Outline> ().effectColor = Color.red;

		}

		public void RemoveCardOuterLine(GameObject Card)
		{
			// Object.Destroy removes the component at the end of the current frame, not at once.
			Destroy (Card.GetComponent<Outline> ());
		}

		public void PlayAnimation ()
		{
		}

		public void StopAnimation ()
		{
		}

		public void ResetCardAnimator ()
		{
			// Stops and disables the Animator so the card transforms keep their current pose and
			// code can move them; the Start*Animation methods enable it again.
			CardAnimator.StopPlayback ();
			CardAnimator.enabled = false;
		}

		public void StartSeeCardAnimation ()
		{
			// Sets the fan angles before playing, so the state starts with the outer cards tilted
			// by plus and minus 10 degrees.
			ResetCardRotation ();
			CardAnimator.enabled = true;
			CardAnimator.Play ("See State");

		}

		public void StartSeenCardAnimation ()
		{
			ResetCardRotation ();
			CardAnimator.enabled = true;
			CardAnimator.Play ("Seen State");
		}

		public void ResetCardRotation ()
		{
			// Tilts child 0 of the animator's transform by +10 degrees and child 2 by -10 degrees
			// around Z, and leaves child 1 as it is.
			CardAnimator.transform.GetChild (0).localEulerAngles = new Vector3 (0f, 0f, 10f);
			CardAnimator.transform.GetChild (2).localEulerAngles = new Vector3 (0f, 0f, -10f);
		}


		public void StartPackCardAnimation ()
		{
			CardAnimator.enabled = true;
			CardAnimator.Play ("Pack State");
		}

		public void StartSeeCardJokerAnimation ()
		{
			CardAnimator.enabled = true;
			CardAnimator.Play ("See State Joker");

		}

		public void PlayWinnerTextAnim ()
		{
			// Each letter starts at scale 1, and ScaleWinner then grows the letters in the order
			// R, I, N1, E, N2, W, 0.2 seconds apart, from 0.2 seconds to 1.2 seconds.
			ShowWinnerTextImage ();
			Vector3 InitialScale = new Vector3 (1, 1, 1);
			TextW.transform.localScale = InitialScale;
			TextI.transform.localScale = InitialScale;
			TextN1.transform.localScale = InitialScale;
			TextN2.transform.localScale = InitialScale;
			TextE.transform.localScale = InitialScale;
			TextR.transform.localScale = InitialScale;

			StartCoroutine (ScaleWinner (0.2f, TextR));
			StartCoroutine (ScaleWinner (0.4f, TextI));
			StartCoroutine (ScaleWinner (0.6f, TextN1));
			StartCoroutine (ScaleWinner (0.8f, TextE));
			StartCoroutine (ScaleWinner (1f, TextN2));
			StartCoroutine (ScaleWinner (1.2f, TextW));
		}

		/// <summary>
		/// Waits WTime, then grows the scale on all axes by 150 per second until the Y scale
		/// reaches 110. Starting from 1, that takes about 109/150, or roughly 0.73 seconds, and it
		/// can overshoot by one frame's growth.
		/// </summary>
		IEnumerator ScaleWinner (float WTime, GameObject gobj)
		{
			yield return new WaitForSeconds (WTime);
			float timer = 0;
			while (110 > gobj.transform.localScale.y) {
				gobj.SetActive (true);
				timer += Time.deltaTime;
				gobj.transform.localScale += (new Vector3 (1, 1, 1)) * Time.deltaTime * 150;
				yield return null;
			}
		}

		/// <summary>
		/// Deal animation. Each card's current position becomes its destination, so call this with
		/// the cards at rest. All three are stacked at CardSource and turned 180 degrees, then they
		/// fly out one after another. The local Cards list hides the Cards field inside this
		/// method.
		/// </summary>
		public IEnumerator Move ()
		{
			VLog.d ("PlayerController", "Move", "PhotonID", PhotonID.ToString ());
			ShowCardsPanel ();

			var Source = CardSource.transform.position;
			List<Image> Cards = new List<Image> ();
			Cards.Add (Card1);
			Cards.Add (Card2);
			Cards.Add (Card3);

			List<Vector3> Dest = new List<Vector3>();

			foreach(Image Card in Cards){

				Dest.Add (Card.transform.position);
			}

			foreach(Image Card in Cards){

				VLog.d (GetType().Name.Colored(Colors.darkblue)+"::::::::Card::::::::::::::::::::::::::::::::::::::");
				Card.transform.position = Source;
				Card.transform.eulerAngles = new Vector3 (0f, 0f, 180f);
			}

			// The Lerp factor t*1.6 reaches 1 at t = 0.625 seconds, so each card lands after about
			// 0.63 seconds. The allowed turn per frame, t*30 degrees, grows over time. The loop
			// ends on Unity's approximate Vector3 equality, or once t rounds to 1.0, and then
			// snaps the position and angle into place.
			for (int i = 0; i < Cards.Count; i++) {
				
				var StartTime = Time.time;

				while (true) {
					var t = Time.time - StartTime;
					double TimeValue = System.Math.Round (t, 1);
					Cards [i].transform.position = Vector3.Lerp (Source, Dest [i], t*1.6f);
					Quaternion newRotation = Quaternion.AngleAxis (0, Vector3.forward);
					Cards [i].transform.rotation = Quaternion.RotateTowards (Cards [i].transform.rotation, newRotation, t * 30);

					if ((Cards [i].transform.position == Dest [i]) || (TimeValue == 1)) {
						Cards [i].transform.position = Dest [i];
						Cards [i].transform.eulerAngles = new Vector3 (0f, 0f, 0f);
						break ;
					}
					yield return null;
				}
				// Waits one extra frame before the next card starts.
				yield return null;
			}
		}

		public void HideChaalView ()
		{
			ChaalView.SetActive (false);
		}

		public void ShowChaalView ()
		{
			ChaalView.SetActive (true);
		}

		/// <summary>
		/// Flies ChaalView from wherever it is toward ChaalViewDest at 750 units per second and
		/// stops once X and Y are both within 1 unit; Z is ignored. It then hides the view and puts
		/// it back at ChaalViewIntialPosition, so the next call starts from there.
		/// </summary>
		public IEnumerator MoveChaalView (decimal value, TableController _TableController = null)
		{
			var DestPosition = ChaalViewDest.transform.position;
			var SourcePosition = ChaalViewIntialPosition.position;

			ChaalViewValue.text = CommonUtils.getCoinsInWord(value);
			ShowChaalView ();
			var StartTime = Time.time;
			while (true) {
				ChaalView.transform.position = Vector3.MoveTowards (ChaalView.transform.position, DestPosition, Time.deltaTime * 750);
				if (Mathf.Abs (ChaalView.transform.position.x - DestPosition.x) <= 1) {
					if (Mathf.Abs (ChaalView.transform.position.y - DestPosition.y) <= 1) {
						break;
					}
				}
				yield return null;
			}

			HideChaalView ();
			ChaalView.transform.position = SourcePosition;
		}

		/// <summary>
		/// Shows ShowView for one frame, then hides it and puts it back at the position it had on
		/// entry.
		/// </summary>
		public IEnumerator ShowViewAnim (GameObject DestShowView)
		{
			var Dest = DestShowView.transform.position;
			var Source = ShowView.transform.position;

			ShowShowView ();
			yield return null;

			HideShowView ();
			ShowView.transform.position = Source;
		}

		/// <summary>
		/// Endless wobble that moves the name plate 1 unit per step, at least 0.01 seconds apart.
		/// It moves right until the offset passes 8 (reaching 9), then left until it reaches -8, so
		/// it swings between -8 and +9. It never ends by itself, so the caller must stop it.
		/// </summary>
		public IEnumerator NamePlateMove(){
			
			GameObject imgNamePlate=NamePlateImage;

			float xChangeValues= 1.0f;
			int transPixel = 8;
			float incCount = 0f;

			bool right = true;

			while (true) {
				if (right) {
					imgNamePlate.transform.Translate (xChangeValues, 0.0f, 0.0f);
					incCount += xChangeValues;
					if (incCount > (transPixel)) {
						right = false;
					}
				} else {
					imgNamePlate.transform.Translate (-xChangeValues, 0.0f, 0.0f);
					incCount -= xChangeValues;
					if (incCount <= -(transPixel)) {
						right = true;
					}
				}

				yield return new WaitForSeconds (0.01f);	
			}
			
		}

		/// <summary>
		/// Endless swing in 15-degree steps. It makes six steps of -15 (the count reaches 90, the
		/// first value at or above 80), ten steps back (the count falls from 90 to -60), then four
		/// delayed steps of -15. The net turn per cycle is -90 + 150 - 60 = 0, so each cycle ends
		/// where it began, followed by a 0.3 second pause.
		/// </summary>
		public IEnumerator DaigonalRotateAnimation(){

			GameObject imgDiagonal = BackgroundImage;
		
			var angle = 15;
			float incCount = 0f;
			int rotateAngle = 80;
			bool right = true;

			while (true) {
				if (right) {
					imgDiagonal.transform.Rotate (0, 0, -angle);
					incCount += angle;
					if (incCount >= (rotateAngle)) {
						right = false;
					}

					yield return new WaitForSeconds (0.0001f);
				} else {
					imgDiagonal.transform.Rotate (0, 0, angle);
					incCount -= angle;
					if (incCount <= -(angle * 4)) {
						//rotate 4 angles
						yield return new WaitForSeconds (0.01f);
						imgDiagonal.transform.Rotate (0, 0, -angle);
						yield return new WaitForSeconds (0.05f);
						imgDiagonal.transform.Rotate (0, 0, -angle);
						yield return new WaitForSeconds (0.05f);
						imgDiagonal.transform.Rotate (0, 0, -angle);
						yield return new WaitForSeconds (0.05f);
						imgDiagonal.transform.Rotate (0, 0, -angle);

						incCount = 0f;
						right = true;

						yield return new WaitForSeconds (0.3f);
					} else {
						yield return new WaitForSeconds (0.0001f);
					}
				}

				imgDiagonal.transform.Rotate (0, 0, 0);
			}


		}

		/// <summary>
		/// Countdown of AnimTime steps: 2000 normally, or 1000 in FAST mode. Each step waits at
		/// least 0.01 seconds and one frame. The fill is 1 - ElapsedTime/AnimTime, so step 500 of
		/// 2000 gives 0.75. ElapsedTimeValue lets a caller resume partway through.
		/// </summary>
		public virtual IEnumerator RunWaveAnim (float ElapsedTimeValue = 0)
		{

			float AnimTime = 2000;
			if (GameController.Instance.ModeOfSpeed == GameSpeedMode.FAST) {
				AnimTime = AnimTime / 2;
			}
			float ElapsedTime = ElapsedTimeValue;

			WaveView.color = Green;
			bool IsVibrate = false;
			var WarningTimeStart = 0F;

            while (true) {
				ElapsedTime += 1f;
				var Scale = 1f / AnimTime * ElapsedTime;
				WaveView.fillAmount = (1 - Scale);
				// The warning zone starts at 70 percent, which is step 1400 of 2000 (700 in FAST
				// mode). The colour turns Red and Vibrate fires once on entry. Because ElapsedTime
				// grows by 1 per step, Diff reaches 1 on every later step, so TimeRunningOut runs
				// on each remaining step.
				if (System.Math.Round (ElapsedTime, 0) >= System.Math.Round ((AnimTime * 70 / 100), 0)) {
					WaveView.color = Red;
					if (IsVibrate == false) {
						WarningTimeStart = ElapsedTime;
						Vibrate ();
						IsVibrate = true;	
					}
					var Diff = ElapsedTime - WarningTimeStart;

					if (Diff >= 1) {
						TimeRunningOut ();
						WarningTimeStart = ElapsedTime;
					}
				}

                if (ElapsedTime >= AnimTime) {
					
					break;
				}
				yield return new WaitForSeconds (0.01f);
			}
			NotificationExtensions.PostNotification (this, WAVE_ANIM_END);
		}


		/// <summary>
		/// Empty here; Vibrate and TimeRunningOut are virtual, so subclasses can react to the
		/// warning zone.
		/// </summary>
		public virtual void Vibrate(){
		}

		public virtual void TimeRunningOut(){
		}

		public void PlayStarAnim()
		{
			// Enables the Animator and plays "sparkle" from the start; the callback registered in
			// Awake hides the sparkle again when the animation ends.
			var Anim = WinnerSparkleImage.GetComponent<Animator> ();
			Anim.enabled = true;
			WinnerSparkleImage.SetActive (true);
			Anim.Play ("sparkle");
		}

		public void HideStarAnim()
		{
			var Anim = WinnerSparkleImage.GetComponent<Animator> ();
			Anim.enabled = false;
			WinnerSparkleImage.SetActive (false);
		}

		/// <summary>
		/// Shows one StarSprites frame per rendered frame and then hides the image, so how long it
		/// lasts depends on the frame rate.
		/// </summary>
		public IEnumerator PlayWhiteWinnerAnim ()
		{

			ShowWhiteWinnerImage ();
			foreach (Sprite Image in StarSprites) {
				WinnerWhiteStarImage.GetComponent<Image>().sprite = Image;
				yield return null;

			}
			HideWhiteWinnerImage ();
		}

		/// <summary>
		/// Ripple over three stacked frames. They are first staggered: frame 0 gets full alpha,
		/// frame 1 grows by 0.2 and loses 0.3 alpha, and frame 2 grows by 0.4 and loses 0.6. For
		/// about 3 seconds, each tick grows every frame by 0.03 and lowers its alpha by 0.05, and a
		/// frame whose X scale reaches 1.6 snaps back to scale 1 and full alpha.
		/// </summary>
		public IEnumerator playerHighlightAnimation (Image blinkImg1, Image blinkImg2, Image blinkImg3)
		{
			ShowBlinkPanel ();
			Image[] arrImgFrame = new Image[] {
				blinkImg1,
				blinkImg2,
				blinkImg3
			};
			for (int i = 0; i < arrImgFrame.Length; i++) {
				Image img = arrImgFrame [i];
				Vector3 scale = img.transform.localScale;
				if (i == 0) {
					img.transform.localScale = scale;
					Color color = img.color;
					color.a = 1.0f;
					img.color = color;
				} else if (i == 1) {
					img.transform.localScale = new Vector3 (scale.x + 0.2f, scale.y + 0.2f, scale.z + 0.2f);
					Color color = img.color;
					color.a = color.a - 0.30f;
					img.color = color;
				} else if (i == 2) {
					img.transform.localScale = new Vector3 (scale.x + 0.4f, scale.y + 0.4f, scale.z + 0.4f);
					Color color = img.color;
					color.a = color.a - 0.60f;
					img.color = color;
				}
							
			}
			float elapseTime = 0.0f;
			float start_time;
			start_time = Time.time;
			while (elapseTime <= 3) {
				elapseTime += Time.deltaTime;
				float elapsedTime = Time.time - start_time;
				// Ticks are spaced by wall time, at least 0.02 seconds apart, and at most one tick
				// happens per frame. Going from scale 1.0 to 1.6 therefore takes 20 ticks, and
				// those ticks lower alpha by a full 1.0.
				if (elapsedTime >= 0.02) {
					start_time = Time.time;
					for (int i = 0; i < arrImgFrame.Length; i++) {
						Image img = arrImgFrame [i];
						Vector3 scale = img.transform.localScale;
						if (scale.x >= 1.6) {
							img.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
							Color color = img.color;
							color.a = 1.0f;
							img.color = color;
						} else {
							img.transform.localScale = new Vector3 (scale.x + 0.03f, scale.y + 0.03f, scale.z + 0.03f);
							Color color = img.color;
							color.a = color.a - 0.05f;
							img.color = color;
						}
					}
				}
				yield return null;
			}
			HideBlinkPanel ();

		}

		/// <summary>
		/// Same flight as MoveChaalView but toward TipViewDest. It reuses ChaalView and its label,
		/// so the two must not run at the same time.
		/// </summary>
		public IEnumerator MoveTipView (decimal value)
		{
			var DestPosition = TipViewDest.transform.position;
			var SourcePosition = ChaalViewIntialPosition.position;

			ChaalViewValue.text = CommonUtils.getCoinsInWord(value);
			ShowChaalView ();
			var StartTime = Time.time;
			while (true) {
				ChaalView.transform.position = Vector3.MoveTowards (ChaalView.transform.position, DestPosition, Time.deltaTime * 750);
				if (Mathf.Abs (ChaalView.transform.position.x - DestPosition.x) <= 1) {
					if (Mathf.Abs (ChaalView.transform.position.y - DestPosition.y) <= 1) {
						break;
					}
				}
				yield return null;
			}

			HideChaalView ();
			ChaalView.transform.position = SourcePosition;
		}

		/// <summary>
		/// Paints Cards[0] to Cards[2] face up without the game-type rules or the Hukum sprite used
		/// by the show callback; RestorePlayer uses it for the local player's seen cards.
		/// </summary>
		public void ShowCardsValues(){

			var C1 = "cards/"+Cards [0].cardType + "_" + Cards [0].cardNumber;
			var C2 = "cards/"+Cards [1].cardType + "_" + Cards [1].cardNumber;
			var C3 = "cards/"+Cards [2].cardType + "_" + Cards [2].cardNumber;
			VLog.d ("ShowCardWithNumber", "Card1", C1, "Card2", C2, "Card3", C3);
			Card1.sprite = Resources.Load<Sprite> (C1);
			Card2.sprite = Resources.Load<Sprite> (C2);
			Card3.sprite = Resources.Load<Sprite> (C3);
		}


		public void ResetBackgroundImage(){
			// Meaningful only after Start has captured the angles; before that, the field holds
			// zero angles.
			BackgroundImage.transform.localEulerAngles = BackgroundImageTransform;
		}

		public void ShowChaalAmountView (decimal Value, int Type)
		{
			ChaalAmountView.Show (Value, Type);
		}

		public void HideChaalAmountView ()
		{
			ChaalAmountView.Hide ();
		}

		public void HideBlinkPanel ()
		{
		}
		public void ShowBlinkPanel ()
		{
		}


		public void HideCardsPanel ()
		{
			CardsPanel.SetActive (false);
		}

		public void HideCards ()
		{
			Card1.gameObject.SetActive (false);
			Card2.gameObject.SetActive (false);
			Card3.gameObject.SetActive (false);
		}

		public void ShowCards ()
		{
			Card1.gameObject.SetActive (true);
			Card2.gameObject.SetActive (true);
			Card3.gameObject.SetActive (true);
		}

		public void ShowCardsPanel ()
		{
			CardsPanel.SetActive (true);
		}

		public void ShowCard1 ()
		{
			Card1.gameObject.SetActive (true);
		}

		public void ShowCard2 ()
		{
			Card2.gameObject.SetActive (true);
		}

		public void ShowCard3 ()
		{
			Card3.gameObject.SetActive (true);
		}

		public void HideIndivisualCards ()
		{
			Card1.gameObject.SetActive (false);
			Card2.gameObject.SetActive (false);
			Card3.gameObject.SetActive (false);
		}

		public void ShowState ()
		{
			StateObject.SetActive (true);
		}

		public void ShowSeeCardsButton ()
		{
			SeeCardButton.gameObject.SetActive (true);
		}

		public void HideSeeCardsButton ()
		{
			SeeCardButton.gameObject.SetActive (false);
		}

		public void ShowCardsSeenObject ()
		{
			CardSeenObject.SetActive (true);
		}

		public void HideSeeCardsobject ()
		{
			CardSeenObject.SetActive (false);
		}

		public void ShowPackObject ()
		{
			CardPackObject.SetActive (true);
		}

		public void ShowSitHerePanel ()
		{
			
			SitherePanel.SetActive (true);
		}

		public void ShowInvite(){
			
			gameObject.SetActive (false);
			Invite.gameObject.SetActive (true);

			Game_InvitePanel.SetActive (true);
			Game_InvitePanel.GetComponent<Button> ().enabled = true;
			Game_InvitePanel.GetComponent<InviteButtonHandler> ().TextInvite.SetActive (true);

		}
		public void HideInvite(){
				
			gameObject.SetActive (true);
			Invite.gameObject.SetActive (false);

			Game_InvitePanel.SetActive (false);

		}

		public void HideSitHerePanel ()
		{
			if (SitherePanel.activeSelf) {
				SitherePanel.SetActive (false);
			}
		}

		public void HidePackObject ()
		{
			CardPackObject.SetActive (false);
		}

		public void HideState ()
		{
			StateObject.SetActive (false);
			SeeCardButton.gameObject.SetActive (false);
			CardSeenObject.gameObject.SetActive (false);
			CardPackObject.gameObject.SetActive (false);
		}

		public void ShowWaveView ()
		{
			WaveView.gameObject.SetActive (true);
			WaveView.GetComponent<PlayerTimer> ().enabled = true;
		}

		public void HideWaveView ()
		{
			WaveView.gameObject.SetActive (false);
			WaveView.GetComponent<PlayerTimer> ().enabled = false;
		}

		public void ShowWinnerTextImage ()
		{
			TextW.SetActive (true);
			TextI.SetActive (true);
			TextN1.SetActive (true);
			TextN2.SetActive (true);
			TextE.SetActive (true);
			TextR.SetActive (true);
		}

		public void HideWinnerTextImage ()
		{
			TextW.SetActive (false);
			TextI.SetActive (false);
			TextN1.SetActive (false);
			TextN2.SetActive (false);
			TextE.SetActive (false);
			TextR.SetActive (false);
		}

		public void ShowWinnerWheal ()
		{
			WinnerWheal.Show ();
		}

		public void HideWinnerWheal ()
		{
			WinnerWheal.Hide ();
		}

		public void ShowHammer ()
		{
			HammerObject.SetActive (true);
		}

		public void HideHammer ()
		{
			HammerObject.SetActive (false);
		}

		public void ShowPlayerScore ()
		{
			PlayerScore.gameObject.SetActive (true);
			reciverGiftPos.gameObject.SetActive (true);
		}

		public void ShowPlayerName ()
		{
			PlayerName.gameObject.SetActive (true);
		}

		public void HidePlayerScore ()
		{
			PlayerScore.text = null;
			PlayerScore.gameObject.SetActive (false);
			reciverGiftPos.gameObject.SetActive (false);
		}

		public void HidePlayerName ()
		{
			PlayerName.text = null;
			PlayerName.gameObject.SetActive (false);
		}

		public void HideShowView ()
		{
			ShowView.SetActive (false);
		}

		public void ShowShowView ()
		{
			ShowView.SetActive (true);
		}

		public void ToggleShowCardsButton (bool Show)
		{
			SeeCardButton.gameObject.SetActive (Show);
		}

		public void ToggleCardSeenObject (bool Show)
		{
			CardSeenObject.gameObject.SetActive (Show);
		}

		public void ToggleCardPackObject (bool Show)
		{
			CardPackObject.gameObject.SetActive (Show);
		}

		public void ResetCardPositions ()
		{
			// While Card1Position is still the zero vector, the call records the current layout;
			// after that, each call restores it. If Card1's real local position is exactly
			// (0,0,0), every call records again and nothing is restored.
			if (Card1Position.x == 0 && Card1Position.y == 0 && Card1Position.z == 0) {
				Card1Position = Card1.transform.localPosition;
				Card2Position = Card2.transform.localPosition;
				Card3Position = Card3.transform.localPosition;

				Card1Scale = Card1.transform.localScale;
				Card2Scale = Card2.transform.localScale;
				Card3Scale = Card3.transform.localScale;
			} else {
				Card1.transform.localPosition = Card1Position;
				Card2.transform.localPosition = Card2Position;
				Card3.transform.localPosition = Card3Position;

				Card1.transform.localScale = Card1Scale;
				Card2.transform.localScale = Card2Scale;
				Card3.transform.localScale = Card3Scale;
			}

		}

		public void ResetCardImages ()
		{
			// Loads the "backcard" sprite once, shares it across all three images, then restores
			// the recorded layout.
			var sprite = Resources.Load<Sprite> ("backcard");
			Card1.sprite = sprite;
			Card2.sprite = sprite;
			Card3.sprite = sprite;

			ResetCardPositions ();
		}

		public void ResetPlayerImage ()
		{
			// Does nothing until Start has captured the default sprite.
			if (DefaultPlayerSprite != null)
				PlayerImage.sprite = DefaultPlayerSprite;
		}

		public void ShowWhiteWinnerImage ()
		{
			WinnerWhiteStarImage.SetActive (true);
		}

		public void HideWhiteWinnerImage ()
		{
			WinnerWhiteStarImage.SetActive (false);
		}

		public void ShowDropChips ()
		{
			DropChips.SetActive (true);
		}

		public void HideDropChips ()
		{
			DropChips.SetActive (false);
		}

		public void SetProfileData(){
			// Fills the profile popup only for seats flagged IsPlayer that already hold
			// PlayerData.
			if (IsPlayer) {
				if (PlayerData != null) {
					PlayerProfileHandler profileObj = PlayerProfilePopup.GetComponent<PlayerProfileHandler> ();
					profileObj.SetPlayerProfile (PlayerData);
				}
			}
		}

		/// <summary>
		/// Fills the seat from a server model. The shown balance is Score minus Difference, with
		/// the fraction cut off by splitting its text at '.'. For example, "1500.75" minus "200"
		/// gives 1300.75, which becomes 1300, and -12.5 would become -12. An empty Difference is
		/// written back as "0" on the passed model.
		/// </summary>
		public void SetData (PlayerDataModel PlayerData)
		{

			DummyPlayerPlace.SetActive(false);

			this.PlayerData = PlayerData;
			var Score = Convert.ToDecimal(PlayerData.Score);


			if (string.IsNullOrEmpty (PlayerData.Difference)) {
				PlayerData.Difference = "0";
			}
			decimal Difference = Convert.ToDecimal(PlayerData.Difference);
			decimal NewBal = Score - Difference;
			string[] decimal_value = NewBal.ToString().Split(new char[] { '.' });
			string first_value = decimal_value[0];
			NewBal = Convert.ToDecimal (first_value);
			VLog.d ("Actual Scroe= ", NewBal.ToString ());

			PlayerName.text = PlayerData.UserName;
			PlayerScore.text = CommonUtils.getCoinsInWord(NewBal);
			this.Name = PlayerData.UserName;
			Chips = NewBal;
			Hammers = Convert.ToInt64 (PlayerData.Hammer);

			// Downloads the picture only when no URL is stored yet, or when the stored URL differs
			// after trimming, so repeating the same URL keeps the current image.
			if (!string.IsNullOrEmpty (PlayerData.ProfilePicUrl)) {
				if (ProfileImage == null) {
					SetProfileImage = PlayerData.ProfilePicUrl;
					StartCoroutine (CommonUtils.SetImageFromURL (PlayerData.ProfilePicUrl, PlayerImage));
				} else if (ProfileImage.Trim () != PlayerData.ProfilePicUrl.Trim ()) {
					SetProfileImage = PlayerData.ProfilePicUrl;
					StartCoroutine (CommonUtils.SetImageFromURL (PlayerData.ProfilePicUrl, PlayerImage));
				}
				Debug.Log ("PlayersImage is set".Colored (Colors.red));
			} else {
				Debug.Log ("PlayersImage is not set...".Colored (Colors.red));
			}

		}

		public void SetName (string Name)
		{
			PlayerName.text = Name;
			this.Name = Name;
		}

		/// <summary>
		/// Keeps Chips and the score label in step; it is virtual, so subclasses can extend it.
		/// </summary>
		public virtual void SetScore (decimal Score)
		{
			
			Chips = Score;
			PlayerScore.text = CommonUtils.getCoinsInWord(Score);
		}

		public decimal GetScore ()
		{
			return Chips;
		}

		public virtual void SetHammers (long Hammers)
		{
			this.Hammers = Hammers;
		}

		public long GetHammers ()
		{
			return Hammers;
		}

		public void SetDealer (bool IsDealer)
		{
			this.IsDealer = IsDealer;

			if (IsDealer) {
				DealerImage.gameObject.SetActive (true);
			} else {
				DealerImage.gameObject.SetActive (false);
			}
		}

		public virtual void SetCards (Card[] Cards)
		{
			this.Cards = Cards;
		}

		public virtual void SetFinalCards (Card[] FinalCards)
		{
			this.FinalCards = FinalCards;
		}

		public void Show ()
		{
			gameObject.SetActive (true);
		}

		/// <summary>
		/// Clears the round visuals and the dealer mark but leaves the GameObject active. The name,
		/// score and CardsPanel stay as they are; only the three card images are hidden.
		/// </summary>
		public void Hide ()
		{
			CardShowRunning = false;
			HideChaalAmountView ();
			HideShowView ();
			HideBlinkPanel ();
			SetDealer (false);
			HideState ();
			HideHammer ();
			HideWaveView ();
			HideWinnerWheal ();
			StopAnimation ();
			ResetCardAnimator ();
			HideWhiteWinnerImage ();
			HideDropChips ();
			HideCards ();
		}

		/// <summary>
		/// Flies one card from CardSource to its position on entry at 2500 units per second and
		/// snaps it into place once X and Y are within 2 units. index must be 0, 1 or 2; any other
		/// value leaves AnimCard null, and reading its transform then throws.
		/// </summary>
		public IEnumerator MoveCard (int index)
		{
			Image AnimCard = null;
			switch (index) {
			case 0:
				AnimCard = Card1;
				ShowCard1 ();
				break;	

			case 1:
				AnimCard = Card2;
				ShowCard2 ();
				break;

			case 2:
				AnimCard = Card3;
				ShowCard3 ();
				break;
			}

			var Source = CardSource.transform.position;
			var Dest = AnimCard.transform.position;

			AnimCard.transform.position = Source;

			var StartTime = Time.time;
			while (true) {
				AnimCard.transform.position = Vector3.MoveTowards (AnimCard.transform.position, Dest, Time.deltaTime * 2500);
				if (Mathf.Abs (AnimCard.transform.position.x - Dest.x) <= 2) {
					if (Mathf.Abs (AnimCard.transform.position.y - Dest.y) <= 2) {
						AnimCard.transform.position = Dest;
						break;
					}
				}
				yield return null;
			}
		}

		/// <summary>
		/// Shows the seen marker, sets ChaalType to seen and plays "Seen State". SeeCardJoker does
		/// the same thing in this class, and both methods are virtual.
		/// </summary>
		public virtual void SeeCard ()
		{
			ShowCardsSeenObject ();
			ChaalType = (int)PlayerChaalType.seen;
			StartSeenCardAnimation ();
		}

		public virtual void SeeCardJoker ()
		{
			ShowCardsSeenObject ();
			ChaalType = (int)PlayerChaalType.seen;
			StartSeenCardAnimation ();
		}

		/// <summary>
		/// Steps DropChips through DropChipsSprite at 0.05 seconds per sprite, so ten sprites take
		/// about half a second, and then hides it.
		/// </summary>
		public IEnumerator PlayDropChips ()
		{
			ShowDropChips ();
			foreach (Sprite Image in DropChipsSprite) {
				DropChips.GetComponent<Image> ().sprite = Image;
				yield return new WaitForSeconds (0.05f);
			}
			HideDropChips ();
		}

		/// <summary>
		/// Snapshot that DeSerializePlayer reads back. Chips is stored as text and parsed again
		/// with Convert.ToDecimal; FinalCards, InBackground and the view state are not copied.
		/// </summary>
		public PlayerControllerRecord SerlializePlayer ()
		{
			return new PlayerControllerRecord () {
				PhotonID = PhotonID,
				Name = Name,
				Chips = Chips.ToString (),
				Hammers = Hammers,
				IsLocalPlayer = IsLocalPlayer,
				GlobalPosition = GlobalPosition,
				LocalPosition = LocalPosition,
				IsDealer = IsDealer,
				ChaalType = ChaalType,
				PlayerType = PlayerType,
				Cards = Cards,
				PreviousChaal = PreviousChaal,
				IsBot = IsBot,
				PlayerData = PlayerData
			};
		}

		/// <summary>
		/// Copies the record back field by field, then RestoreView rebuilds the labels, the seen
		/// marker and the disabled state from those fields.
		/// </summary>
		public void DeSerializePlayer (PlayerControllerRecord Record)
		{
			PhotonID = Record.PhotonID;
			Chips = Convert.ToDecimal (Record.Chips);
			Name = Record.Name;
			Hammers = Record.Hammers;
			IsLocalPlayer = Record.IsLocalPlayer;
			GlobalPosition = Record.GlobalPosition;
			LocalPosition = Record.LocalPosition;
			IsDealer = Record.IsDealer;
			ChaalType = Record.ChaalType;
			PlayerType = Record.PlayerType;
			Cards = Record.Cards;
			PreviousChaal = Record.PreviousChaal;
			IsBot = Record.IsBot;
			PlayerData = Record.PlayerData;

			RestoreView ();
		}

		/// <summary>
		/// Rebuilds the seat from server user data, where player type "D" marks the dealer.
		/// "Active" shows the cards and the state area, "Pack" adds the pack marker, and "InActive"
		/// shows only the cards panel. Both Pack and InActive call DeActiveState, and any other
		/// state, including null, leaves these views untouched.
		/// </summary>
		public void RestorePlayer (model.UserData User)
		{
			VLog.d (GetType().Name.Colored(Colors.darkblue)+"::::::::RESTOREPLAYER(USERDATA USER)::::::::"+User);
			
			PhotonID = User.ActorNr;
			GlobalPosition = User.Position;
			if (User.ActorDetail.PlayerType != null && User.ActorDetail.PlayerType.Equals ("D")) {
				IsDealer = true;
			} else {
				IsDealer = false;
			}
			if (User.Cards != null) {
                Cards = User.Cards.ToArray();
            }
            if (User.FinalCards != null)
            {
                FinalCards = User.FinalCards;
            }
			SetDealer (IsDealer);
			SetScore (Convert.ToDecimal (User.Score));
			SetHammers (Convert.ToInt32 (User.Hammer));

			if (User.ActorDetail.PlayerState != null && User.ActorDetail.PlayerState.Equals ("Active")) {
				ShowCardsPanel ();
				ShowCards ();
				ShowState ();

				if (User.ActorDetail.IsCardSeen) {
					// Own cards are painted face up only on a MyPlayerController whose user id
					// equals the local player's; every other seen seat gets the seen marker
					// instead.
					if ((this is MyPlayerController) == true && User.ActorDetail.UserId == PlayerConfig.GetPlayerData ().UserID) {
						HideSeeCardsButton ();
						ChaalType = (int)PlayerChaalType.seen;
						ShowCardsValues ();
					} else {
						ShowCardsSeenObject ();
						ChaalType = (int)PlayerChaalType.seen;
					}
				} else {
					// An unseen hand offers the See button only on the MyPlayerController seat.
					if (this is MyPlayerController) {
						ShowSeeCardsButton ();
					}
				}

			} else if (User.ActorDetail.PlayerState != null && User.ActorDetail.PlayerState.Equals ("Pack")) {
				ShowCardsPanel ();
				ShowState ();
				ShowPackObject ();

				DisabledState PlayerDisState = gameObject.GetComponent<DisabledState> ();
				PlayerDisState.DeActiveState ();

			} else if (User.ActorDetail.PlayerState != null && User.ActorDetail.PlayerState.Equals ("InActive")) {
				ShowCardsPanel ();

				DisabledState PlayerDisState = gameObject.GetComponent<DisabledState> ();
				PlayerDisState.DeActiveState ();
			}

			// Reads the PlayerData field, not User, so SetData or DeSerializePlayer must have set
			// PlayerData before this call.
			StartCoroutine (CommonUtils.SetImageFromURL (PlayerData.ProfilePicUrl, PlayerImage));
		}

		/// <summary>
		/// Refreshes the score, name, seen marker and disabled state from the restored fields. It
		/// only switches markers on and never hides ones that are already showing.
		/// </summary>
		private void RestoreView ()
		{
			PlayerScore.text = CommonUtils.getCoinsInWord(Chips);
			PlayerName.text = Name;

			if (ChaalType == (int)PlayerChaalType.seen) {
				ShowCardsSeenObject ();
			}
			if (PlayerType == (int)Enumeration.PlayerType.PACK) {
				ShowPackObject ();

				DisabledState PlayerDisState = gameObject.GetComponent<DisabledState> ();
				PlayerDisState.DeActiveState ();
			}

			if (PlayerType == (int)Enumeration.PlayerType.WAITING_FOR_CHAAL) {
				DisabledState PlayerDisState = gameObject.GetComponent<DisabledState> ();
				PlayerDisState.DeActiveState ();
			}

			StartCoroutine (CommonUtils.SetImageFromURL (PlayerData.ProfilePicUrl, PlayerImage));
		}
	}
}
