/*
 * Specializes the base player controller with card reveal, gifting, hammer saving and a turn-timer
 * animation. While enabled it observes "ShowCardNumber", which draws the three card sprites, and
 * "SEND_GIFT", whose JSON request is turned into a gift packet with resolved receiver IDs and
 * passed to Controller. The see-card button only posts CARD_SEE; SeeCard and SeeCardJoker then set
 * the chaal type to seen and start the base reveal animations. RunWaveAnim drains the timer ring,
 * turns it red with vibration and time-up sounds in its last 30%, and posts WAVE_ANIM_END when
 * full time has passed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using JsonData;
using JsonFx.Json;
using UnityEngine;
using UnityEngine.UI;

namespace AssemblyCSharp
{
    public class MyPlayerController : PlayerController
    {
        /// <summary>
        /// Its PlayerContainer resolves "ALL" gift receivers and it receives the serialized gift
        /// packet, so it must be assigned before a gift notification arrives.
        /// </summary>
        public TeenPattiController Controller;

        public const string CARD_SEE = "PlayerController.CardSee";
        #region Register_Events
        /// <summary>
        /// Observers are added on enable and removed on disable, so a disabled controller ignores
        /// card and gift notifications.
        /// </summary>
        private void OnEnable()
        {
            NotificationExtensions.AddObserver(this, ShowCardWithNumber, "ShowCardNumber");
            NotificationExtensions.AddObserver(this, SendGift, "SEND_GIFT");
        }

        private void OnDisable()
        {
            NotificationExtensions.RemoveObserver(this, ShowCardWithNumber, "ShowCardNumber");
            NotificationExtensions.RemoveObserver(this, SendGift, "SEND_GIFT");
        }
        /// <summary>
        /// arg must be a JSON string matching SendDetails; its recivers field is either "ALL" or a
        /// single user ID.
        /// </summary>
        void SendGift(object sender, object arg)
        {
            List<string> Reciver = new List<string>();
            string[] Data = new string[3];
            JsonData.JsonUtils.SendDetails datapacket = JsonUtility.FromJson<JsonData.JsonUtils.SendDetails>((string)arg);

            Data[0] = datapacket.recivers;
            Data[1] = datapacket.GiftId;
            Data[2] = datapacket.Url;
            // "ALL" expands to the user IDs of the players GetAllPlayers returns; any other value
            // becomes a one-element list.
            if (Data[0] == "ALL")
            {
                List<PlayerController> allPlayers = Controller.PlayerContainer.GetAllPlayers();
                Reciver = allPlayers.Select(x => x.PlayerData.UserID).ToList();
            }
            else
            {
                Reciver.Clear();
                Reciver.Add((Data[0]).ToString());
            }
            print(Reciver.Count);
            print("SendGift is called...");

            // The sender is always this controller's own user ID.
            JsonData.JsonUtils.SendGiftItem mSendGiftItem = new JsonData.JsonUtils.SendGiftItem { SenderId = PlayerData.UserID, recieverId = (Reciver.ToList()), GiftId = Data[1], Url = Data[2] };
            string Jsonstr = new JsonWriter().Write(mSendGiftItem);
            Controller.PlayerSendGift(Jsonstr);
        }
        #endregion

        public override void Start()
        {
            base.Start();

            // Clicking only posts CARD_SEE; the reveal happens when SeeCard is later called.
            SeeCardButton.onClick.AddListener(() =>
            {
                NotificationExtensions.PostNotification(this, CARD_SEE);
            });
        }

        public override void SeeCard()
        {
            // Only this path sets CardShowRunning; SeeCardJoker leaves it unchanged.
            CardShowRunning = true;
            HideSeeCardsButton();
            ChaalType = (int)PlayerChaalType.seen;
            StartSeeCardAnimation();
        }
        public override void SeeCardJoker()
        {
            HideSeeCardsButton();
            ChaalType = (int)PlayerChaalType.seen;
            StartSeeCardJokerAnimation();
        }
        // * Object Sender and Object args passed to match method signature for the event Notification center 
        public void ShowCardWithNumber(object sender, object args)
        {
            // Sprites load from Resources as "cards/{type}_{number}", so Cards needs at least
            // three entries; an unmatched path makes Resources.Load return null and blanks that
            // image.
            string Card1Image = "cards/" + Cards[0].cardType + "_" + Cards[0].cardNumber;
            string Card2Image = "cards/" + Cards[1].cardType + "_" + Cards[1].cardNumber;
            string Card3Image = "cards/" + Cards[2].cardType + "_" + Cards[2].cardNumber;
            Card1.sprite = Resources.Load<Sprite>(Card1Image);
            Card2.sprite = Resources.Load<Sprite>(Card2Image);
            Card3.sprite = Resources.Load<Sprite>(Card3Image);
        }

        public override void SetScore(decimal Score)
        {
            base.SetScore(Score);
        }

        public override void SetHammers(long Hammers)
        {
            base.SetHammers(Hammers);
            // The new hammer count is also written to the saved player data, not just passed to
            // the base.
            var data = PlayerConfig.GetPlayerData();
            data.Hammer = Hammers.ToString();
            PlayerConfig.SavePlayerData(data);
        }

        public override void Vibrate()
        {
            SoundManager.instance.vibrate();
        }

        public override void TimeRunningOut()
        {
            SoundManager.instance.StartAudioTimeUpSound();
        }

        public override IEnumerator RunWaveAnim(float ElapsedTimeValue = 0)
        {
            // Time is counted in ticks: 2000 normally, 1000 in FAST mode, each tick waiting about
            // 0.0049 s, though a wait cannot be shorter than one frame. ElapsedTimeValue lets a
            // timer resume partway through.
            float AnimTime = 2000f;
            if (GameController.Instance.ModeOfSpeed == GameSpeedMode.FAST)
            {
                AnimTime /= 2f;
            }
            float ElapsedTime = ElapsedTimeValue;
            WaveView.color = Green;
            bool IsVibrate = false;
            float WarningTimeStart = 0;
            while (true)
            {
                ElapsedTime++;

                var Scale = (1f / AnimTime) * ElapsedTime;
                // Fill falls linearly; for example 500 of 2000 ticks gives 1 - 0.25 = 0.75.
                WaveView.fillAmount = 1 - Scale;
                // The warning starts at 70%, tick 1400 of 2000 or 700 of 1000, and vibration
                // happens only on the first warning tick.
                if ((Math.Round(ElapsedTime, 0) >= Math.Round((AnimTime * 70f) / 100f, 0)))
                {
                    WaveView.color = Red;
                    if (!IsVibrate)
                    {
                        WarningTimeStart = ElapsedTime;
                        Vibrate();
                        IsVibrate = true;
                    }

                    // Span is measured in ticks, so the time-up sound plays on every tick after
                    // the first red one: at 1401, span is 1 and the start resets to 1401.
                    float span = (ElapsedTime - WarningTimeStart);
                    if (span >= 1)
                    {
                        TimeRunningOut();
                        WarningTimeStart = ElapsedTime;
                    }
                }

                if (ElapsedTime >= AnimTime) break;

                yield return new WaitForSeconds(0.0049f);
            }
            NotificationExtensions.PostNotification(this, WAVE_ANIM_END);
        }

        /// <summary>
        /// Every card whose number equals Hukumnumber is outlined and scaled to 0.6; repeated calls
        /// add further Outline components.
        /// </summary>
        public void HukumcardWinningAnim(int Hukumnumber)
        {
            for (int i = 0; i < Cards.Length; i++)
            {
                if (Cards[i].cardNumber == Hukumnumber)
                {
                    switch (i)
                    {
                        case 0:
                            Card1.gameObject.AddComponent<Outline>();
                            Card1.gameObject.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
                            break;
                        case 1:
                            Card2.gameObject.AddComponent<Outline>();
                            Card2.gameObject.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
                            break;
                        case 2:
                            Card3.gameObject.AddComponent<Outline>();
                            Card3.gameObject.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
                            break;
                        default:
                            break;
                    }
                }
            }
        }
    }
}
