/*
 * Owns the scratch scene's buttons, counters and card transforms, and exposes them through the
 * static ins set in Awake for ControllerScratch to use. Play Now charges two diamonds and sets
 * canPlay, which the controller clears on the next pick. resetGame, called by the controller after
 * the payout, returns the board to its starting state.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class UiManagerScratch : MonoBehaviour
{
    public static UiManagerScratch ins;

    public Button playNow;
    public Button buyNow;
    public Button cancel;

    public Text coins;
    public Text diamonds;

    public GameObject validationWindow;

    public bool canPlay;

    public Transform[] cards;
    public Transform[] resultCards;

    public Text[] resultCoins;

    public GameObject coinsAnimate;

    public Transform coinFinalPos;

    public GameObject doubleTapText;
    public GameObject playfor1Text;

    Vector3 coinsInitPos;

    private void Awake() {
        ins = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        // Saved so resetGame can put the coin group back after it has been moved onto a result
        // card.
        coinsInitPos = coinsAnimate.transform.position;
        playNow.onClick.AddListener(() => { playButton(); });
        cancel.onClick.AddListener(() => { onCancel();});
        buyNow.onClick.AddListener(() => {onBuyNow();});
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void playButton() {
        
        // Diamonds are read from the label: with "5" a play costs 2 and leaves "3"; with "1" the
        // validation window opens instead.
        if(int.Parse(diamonds.text) >= 2) {
            
            diamonds.text = (int.Parse(diamonds.text) - 2).ToString();
            canPlay = true;
            playfor1Text.SetActive(false);
            doubleTapText.SetActive(true);
            playNow.gameObject.SetActive(false);
            return;
        }

        else{
            validationWindow.SetActive(true);
        }
        
    }

    public void onBuyNow() {
        
    }

    public void onCancel() 
    {
        validationWindow.SetActive(false);
        print("cancel Called");
    }

    public void resetGame() {
        foreach(Transform card in cards) {
            // Restores the zero rotation that the next flip starts from.
            card.eulerAngles = new Vector3(0f,0f,0f);
        }
        foreach(Transform card in resultCards) {  
            card.gameObject.SetActive(false);  
        }
        coinsAnimate.SetActive(false);
        doubleTapText.gameObject.SetActive(false);
        playfor1Text.gameObject.SetActive(true);
        playNow.gameObject.SetActive(true);
        coinsAnimate.transform.position = coinsInitPos;

        for(int i=0; i<coinsAnimate.transform.childCount; i++) {
            // Children are zeroed in local space so every coin sits back on the group's origin for
            // the next animation.
            coinsAnimate.transform.GetChild(i).localPosition = Vector3.zero;
        }
    }

    public void onPressClose() {
        SceneManager.LoadScene(0);
    }
}
