/*
 * Runs the splash scene, which fixes landscape rotation, keeps the screen awake, registers push
 * handlers and animates the loading bar and dotted label. After the first progress step it retries
 * the Photon connection every second. When the game controller reports ServerConnected, the bar
 * stops waiting and GetTableRules gives the table info event at most one extra second. It then
 * loads login_scene when no profile is saved, or choose_scene when one is. The push handler
 * gathers payload keys and, after the loop, posts events or asks for the notification count.
 * AllRings and RingAnim fly ring prefabs between two objects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using JsonData;
using AssemblyCSharp;
public class SplashSceneScript : AssemblyCSharp.BaseScene
{
        const string LOADING_DATA = "Loading data and configuring";
        const string CONNECTING_SERVER = "Connecting to server";
        public Image ProgressImage;
        public Text ProgressText;
        public Text text;
        public Image BackGroundImage;
        AssemblyCSharp.IGameController GameControllerInstance;
        string SelectedText = LOADING_DATA;
        bool Loader=true;
		public Image Source;
		public Image Target;
		 public bool TableInfoRetrived;
    // Use this for initialization
    void OnEnable() {
        // This is paired with RemoveObserver in OnDisable, so a disabled splash object does not
        // receive the event.
        this.AddObserver(TableInfoFetched, "PhotonManager.InfoDataReceived");
    }
    void OnDisable() {
        this.RemoveObserver(TableInfoFetched, "PhotonManager.InfoDataReceived");
    }
      void Start ()
      {
		  LandScapeAutoRotaionAllow();
          string appVertion=Application.version;
          AssemblyCSharp.VLog.d(new string[]{StringLoggingExtensions.Colored("version",Colors.blue),appVertion});
          // NeverSleep keeps the screen on for the rest of the session, not
          // only on this scene.
          Screen.sleepTimeout=SleepTimeout.NeverSleep;
          // Both push handlers are registered before loading starts; HandleNotificationOpened has
          // an empty body.
          OneSignal.StartInit("YOUR_ONESIGNAL_APP_ID").HandleNotificationOpened(HandleNotificationOpened).HandleNotificationReceived(HandleNotificationReceived).EndInit();

          StartCoroutine (AnimateLoadingProgress ());// To Play Bottom Animation
          StartCoroutine (AnimateLoadingText ()); // To Play Text Animation
		  
		  GameControllerInstance=AssemblyCSharp.GameController.Instance;
          GameControllerInstance.AttachScene(this);// Attach Current Scene With Game conttroller for Photon Call back

      }

	private void LandScapeAutoRotaionAllow()
	{
		// Portrait is turned off and both landscape sides are allowed, so AutoRotation only
		// switches between the two landscape orientations.
		Screen.autorotateToPortrait = false;
		Screen.autorotateToPortraitUpsideDown = false;
		Screen.autorotateToLandscapeLeft = true;
		Screen.autorotateToLandscapeRight = true;
		Screen.orientation = ScreenOrientation.AutoRotation;

	}
      void OnDestroy(){
      }

        //Animate Progress bottom
        IEnumerator AnimateLoadingProgress ()
        {
                SelectedText=LOADING_DATA;
                // Steps 0 to 10 fill the bar from 0 to 1. While Loader is true each step waits 0.2
                // s, about 2.2 s in all. The label switches at step 5. Once ServerConnected clears
                // Loader, the remaining steps run at once without waiting or updating the bar.
                for (int i = 0; i <= 10; i++) {
                        if (i == 5) {
                                SelectedText= CONNECTING_SERVER;
                        }
                        if(Loader){
                                ProgressImage.fillAmount = ((float)i / (10));

                                yield return new WaitForSeconds (0.2f);
                        }
                        // ConnectServer is started only once, at step 0, after that step's wait
                        // when Loader is set.
                        if (i == 0) StartCoroutine(ConnectServer());
                }
        }

        public IEnumerator ConnectServer()
        {
                // Calls ConnectToServer again every second until Photon reports that it is
                // connected and ready.
                while(!PhotonNetwork.connectedAndReady){
                     GameControllerInstance.ConnectToServer();
                     yield return new WaitForSeconds(1F);
                }
        }
        //To Aniamte Main Text like Loading...........
        IEnumerator AnimateLoadingText ()
        {
                // Cycles through 1, 2 and 3 dots, one step per second, and rereads SelectedText on
                // each tick so the label change made by AnimateLoadingProgress shows up.
                int i = 1;
                while (true) {
                        string ProgressString = SelectedText;
                        ProgressString += new String ('.', i);
                        if (i == 3) {
                                i = 1;
                        } else {
                                i++;
                        }
                        ProgressText.text = ProgressString;
                        yield return new WaitForSeconds (1F);
                }
        }

        //New call backs from photon
        public override void ServerConnected ()
        {  Loader=false;
             // Loader is cleared first so the progress bar stops waiting; GetTableRules then
             // decides when to leave the splash.
             StartCoroutine(GetTableRules());
               
        }
        //Photon call back if server getting disconnect
        public override void ServerDisconnected ()
        {
                
        }
        //To load choose screen scene
        void LoadNextScene ()
        {
                PlayerDataModel LocalModel=PlayerConfig.GetPlayerData();
                if(LocalModel==null){
                        SceneManager.LoadScene ("login_scene");
                }
                else{
                        SceneManager.LoadScene ("choose_scene");
                }
        }
         
        /// <summary>
        /// After a one-second pause, builds five rings from the RingPrefab resource. It then
        /// launches their flights 0.1 s apart and waits for the last ring of each pass to land.
        /// With Infinite false it runs Count passes: for Count 2, pass one moves i from 1 to 2 and
        /// pass two breaks. A Count below 1 is never matched, so the loop keeps running.
        /// </summary>
        public IEnumerator AllRings(GameObject SourceRing,GameObject TargetRing,bool Infinite=true,int Count=2)
        {
            yield return new WaitForSeconds(1f);
         GameObject[] Rings=new GameObject[5];
            int i=0;
            for (i=0; i<Rings.Length; i++) 
            {
                GameObject RingObj = Instantiate(Resources.Load("RingPrefab", typeof(GameObject))) as GameObject;
                Rings[i]=RingObj;
            }

            i=1;
            while(true){

                for (int j=0; j<Rings.Length; j++) {

                        if(j==Rings.Length-1){
                                yield return StartCoroutine(RingAnim(Rings[j],SourceRing,TargetRing));

                        }
                        else{
                                StartCoroutine(RingAnim(Rings[j],SourceRing,TargetRing));

                        }

                        yield return new WaitForSeconds(0.1f);
                }
                if(!Infinite){
                        if(i==Count){
                                break;
                        }
                        else{
                                i=i+1;
                        }
                }
                yield return null;
            }
           
        }

        /// <summary>
        /// Copies the source ring's position, parent, scale and rotation onto the ring, then lerps
        /// toward the target using elapsed seconds as the fraction, so one flight takes about a
        /// second.
        /// </summary>
        IEnumerator RingAnim(GameObject Object,GameObject SourceRing,GameObject TargetRing){

                Vector3 Source3=SourceRing.transform.position;
                Vector3 Target3=TargetRing.transform.position;
                Object.transform.position=SourceRing.transform.position;
                Object.transform.parent=SourceRing.transform.parent;
                Object.transform.localScale=SourceRing.transform.localScale;
                Object.transform.localRotation=SourceRing.transform.localRotation;
                float startTime = Time.time; 

                while(true){
                        float t=Time.time-startTime;
                           Object.transform.position = Vector3.Lerp (Source3,Target3, t );
                        double TimeValue = System.Math.Round(t,1);
                        
                           // The flight ends when the ring reaches the target or when elapsed time
                           // rounds to 1.0 (from about 0.95 s); the ring is then snapped exactly
                           // onto the target.
                           if(Object.transform.position==Target3 || TimeValue==1){
                                Object.transform.position=Target3;
                                break;
                        }
                        yield return null;
                }
        }

		public void TableInfoFetched(object sender, object args)
		{
			// Set by the PhotonManager.InfoDataReceived event and read by GetTableRules.
			TableInfoRetrived=true;
		}

		public IEnumerator GetTableRules(){
				yield return null;
				// If the table info has not arrived, this waits a single second and then loads the
				// next scene whether or not the info came.
				if(!TableInfoRetrived){
					if(PhotonNetwork.connectedAndReady){
					}
					yield return new WaitForSeconds(1f);
				}
			LoadNextScene();

		}

    // Notification open handler
    private static void HandleNotificationOpened(OSNotificationOpenedResult result)
    {
    }

    private static void HandleNotificationReceived(OSNotification notification)
    {
        OSNotificationPayload payload = notification.payload;
        string message = payload.body;
        
        AssemblyCSharp.VLog.d(new string[]{"SplashSceneScript:::::Data Received :::::::" + message});

        Dictionary<string,object> additionalData = payload.additionalData;
        // Values are gathered first and acted on after the loop, so the order of keys in the
        // payload does not change how logout, Notification and BuddyGift are handled.
        string LogoutValue=null;
        string NotificationValue=null;
        object ResponceData=null;
        string JsonString=null;
        foreach(var detail in additionalData) {
            AssemblyCSharp.VLog.d(new string[]{String.Format("SplashSceneScript:::::KEY::::::::::::{0}::::::Data:::::::{1}", detail.Key, detail.Value)});
            if(detail.Key=="logout"){//logout
                LogoutValue=detail.Value.ToString();
            }
            else if(detail.Key=="Notification"){
                NotificationValue = detail.Value.ToString();
            }
            else if(detail.Key=="BuddyGift"){
                ResponceData=detail.Value;
                AssemblyCSharp.VLog.d(new string[]{"SplashSceneScript:::::BuddyGift::::ResponceData::::::::::::::::::::::::::" + ResponceData});
            }
            else if(detail.Key=="Buddyjoin"){
                Debug.Log("Buddyjoin:::::::::::::::"+ message);
                // Buddyjoin is handled at once and only while the TeenPattiGamePlay scene is
                // loaded; it uses the push body as the wait message.
                if (Application.loadedLevelName=="TeenPattiGamePlay")
                {
                    AssemblyCSharp.TableController.Instance.ShowNextGameMessage();
                    AssemblyCSharp.TableController.Instance.SetWaitMessage (message);
                }

            }
            else{
                AssemblyCSharp.VLog.d(new string[]{"SplashSceneScript:::::No Dictionary Match!"});
            }
            
        }
        
        if(ResponceData!=null){
            // The whole additionalData dictionary is serialized, not only the BuddyGift value;
            // that value only serves as the sender of the posted notification.
            JsonString=Facebook.MiniJSON.Json.Serialize(additionalData);
            AssemblyCSharp.VLog.d(new string[]{"SplashSceneScript:::::SplashScene::::::::::::ResponceData.PostNotification(TeenPattiSceneScript.Chips_NotificationReceived, JsonString);:::::::::::::::::::::"+JsonString});
            ResponceData.PostNotification("NotificationReceived", JsonString);
        }
        // Only the exact string "true" triggers this action or the next one, because Equals does
        // an ordinal, case-sensitive comparison.
        if(!System.String.IsNullOrEmpty(LogoutValue) && LogoutValue.Equals("true")){
            AssemblyCSharp.VLog.d(new string[]{"SplashSceneScript:::::logout.PostNotification(ChooseGameSceneScript.UpdateUserScore);"});
            LogoutValue.PostNotification("UpdateUserScore");    
        }
        if(!System.String.IsNullOrEmpty(NotificationValue) && NotificationValue.Equals("true")){ // Get notification from push and automatically call the notification get API
            AssemblyCSharp.VLog.d(new string[]{"SplashSceneScript:::::GetNotificationCount :: Call When get Push Notification"});
            AssemblyCSharp.GameController.Instance.GetNotificationCount();
        }
        
    }


}
