/*
 * Owns the game's UI and the state ControllerHiLo reads through the static ins: bet input, coins
 * and diamonds, the guessed direction, the dealt sprites and the card images. Start records where
 * the three cards sit and how they are turned, so ResetGame can put them back, then wires the
 * buttons. onSubmit checks and charges the bet, then hands off to ControllerHiLo.onSubmit; the
 * arrows set caller and ask ControllerHiLo to flip the next card. ControllerHiLo.instance must
 * already be set when any button is pressed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UiManagerHiLo : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; ControllerHiLo reaches all UI through it.
    /// </summary>
    public static UiManagerHiLo ins;
    public Transform newCardOrigin;
    [HideInInspector]
    public Vector3 newCard;
    [HideInInspector]
    public Vector3 currentCardPos;

    public Button submit;
    public Button up;
    public Button down;
    public Text betAmount;
    public Text diamonds;
    public InputField inputBet;
    public GameObject[] onSubmitDisable;
    public GameObject[] onSubmitEnable;
    public Text resultText;
    public Text totalCoins;
    public Text yourBet;
    public Text winingPrize;
    /// <summary>
    /// up or down, set by the arrow handlers before ControllerHiLo judges the hand.
    /// </summary>
    public string caller;
    public Image cardCurrent;
    public Image cardNext;
    public Image cardFold;
    /// <summary>
    /// Every sprite dealt this round; ResetGame clears it.
    /// </summary>
    public List<Sprite> cardsAdded;
    public Transform currentDeck;
    public Transform nextDeck;
    public Text _handsWon;


    [HideInInspector]
    public Sprite foldedSprite;
    [HideInInspector]
    public Vector3 nextCardRot;

    /// <summary>
    /// Start positions and angles of the current, folded and next cards, restored by ResetGame.
    /// </summary>
    Vector3 ccPos;
    Vector3 cfPos;
    Vector3 ncPos;

    Vector3 ccRot;
    Vector3 cfRot;
    Vector3 ncRot;

    /// <summary>
    /// Set once a bet is accepted; the arrows deal only while it is true.
    /// </summary>
    public bool isSubmitted;

    public GameObject onSubmitValidation;
    public Button ok;

    /// <summary>
    /// Shown in totalCoins at Start; from then on the text holds the running balance.
    /// </summary>
    public decimal coins;
    public decimal diamond;

    void Awake()
    {
        ins = this;
    }

    void Start()
    {
        totalCoins.text = coins.ToString();
        diamonds.text = diamond.ToString();
        print(diamonds.text + "Diamonds");

        ccPos = cardCurrent.transform.position;
        ncPos = cardNext.transform.position;
        cfPos = cardFold.transform.position;

        ccRot = cardCurrent.transform.eulerAngles;
        ncRot = cardNext.transform.eulerAngles;
        cfRot = cardFold.transform.eulerAngles;

        foldedSprite = cardFold.sprite;
        nextCardRot = cardNext.transform.eulerAngles;
        newCard = cardNext.transform.position;
        currentCardPos = cardCurrent.transform.position;
        cardsAdded = new List<Sprite>();

        submit.onClick.AddListener(() => { onSubmit(); });
        up.onClick.AddListener(() => { upArrow(); });
        down.onClick.AddListener(() => { downArrow(); });
        ok.onClick.AddListener(() => { onPressOk(); });
    }

    public void onSubmit()
    {
        // Besides the amount range, each bet costs one diamond, so diamonds must be above zero.
        if (inputBet.text != string.Empty && int.Parse(betAmount.text) >= 1000 && int.Parse(betAmount.text) <= 200000 && int.Parse(diamonds.text) > 0)
        {
            if (int.Parse(betAmount.text) > int.Parse(totalCoins.text))
            {
                print("bet amount greater than number of available coins...");
                return;
            }
            foreach (GameObject g in onSubmitDisable)
            {
                g.SetActive(false);
            }
            up.interactable = true;
            down.interactable = true;
            // Example: 10000 coins, 3 diamonds and a 2000 bet leave 8000 coins and 2 diamonds.
            totalCoins.text = (int.Parse(totalCoins.text) - int.Parse(inputBet.text)).ToString();
            diamonds.text = (int.Parse(diamonds.text) - 1).ToString();

            foreach (GameObject g in onSubmitEnable)
            {
                g.SetActive(true);
            }

            yourBet.text = int.Parse(inputBet.text).ToString() + " Chips";
            // The prize is betAmount times totalTurns, so 2000 with 7 turns shows 14000.
            winingPrize.text = (int.Parse(betAmount.text) * ControllerHiLo.instance.totalTurns).ToString() + " Chips";

            if (ControllerHiLo.instance == null)
            {
                print("is null...");
            }
            else
            {
                isSubmitted = true;
                ControllerHiLo.instance.onSubmit();
            }
        }
        else
        {
            print("enter a valid amount...");
            // Shakes the input field and opens the popup that ok closes.
            ControllerHiLo.instance.onSubmitNotValid(inputBet.transform);
            onSubmitValidation.SetActive(true);
        }
    }

    public void onPressOk()
    {
        onSubmitValidation.SetActive(false);
    }


    public void upArrow()
    {

        if (isSubmitted)
        {
            caller = "up";
            up.interactable = false;
            down.interactable = false;

            // With 4 × 13 = 52 distinct resource names, once all are dealt no new card can be
            // drawn, so the press only leaves the arrows off.
            if (cardsAdded.Count < 52)
            {
                ControllerHiLo.instance.onUpDownArrow();
            }
        }
        else
        {
            // Pressing an arrow before a bet shakes the bet field instead.
            ControllerHiLo.instance.onSubmitNotValid(inputBet.transform);
        }
    }

    public void downArrow()
    {
        if (isSubmitted)
        {
            caller = "down";
            up.interactable = false;
            down.interactable = false;
            if (cardsAdded.Count < 52)
            {
                ControllerHiLo.instance.onUpDownArrow();
            }
        }
        else
        {
            ControllerHiLo.instance.onSubmitNotValid(inputBet.transform);
        }
    }

    /// <summary>
    /// Folds and shows every card in both decks, then looks the three cards up by object name,
    /// because won and recycled cards have replaced the references. It puts them back at their
    /// Start positions, angles and parents.
    /// </summary>
    public void ResetGame()
    {
        inputBet.text = string.Empty;
        isSubmitted = false;
        for (int i = 0; i < currentDeck.childCount; i++)
        {
            currentDeck.GetChild(i).GetComponent<UnityEngine.UI.Image>().sprite = foldedSprite;
        }

        for (int i = 0; i < nextDeck.childCount; i++)
        {
            nextDeck.GetChild(i).GetComponent<UnityEngine.UI.Image>().sprite = foldedSprite;
        }
        print("Reset game is called");
        for (int i = 0; i < currentDeck.childCount; i++)
        {
            currentDeck.GetChild(i).gameObject.SetActive(true);
        }

        for (int i = 0; i < nextDeck.childCount; i++)
        {
            nextDeck.GetChild(i).gameObject.SetActive(true);
        }

        cardCurrent = GameObject.Find("CurrentCard").transform.GetComponent<UnityEngine.UI.Image>();
        cardFold = GameObject.Find("currentFold").transform.GetComponent<UnityEngine.UI.Image>();
        cardNext = GameObject.Find("nextCard_fold").transform.GetComponent<UnityEngine.UI.Image>();

        cardCurrent.transform.position = ccPos;
        cardFold.transform.position = cfPos;
        cardNext.transform.position = ncPos;
        print(cardNext.transform.position);


        cardCurrent.transform.eulerAngles = ccRot;
        cardFold.transform.eulerAngles = cfRot;
        cardNext.transform.eulerAngles = ncRot;

        cardFold.transform.SetParent(currentDeck);
        cardCurrent.transform.SetParent(currentDeck);
        cardNext.transform.SetParent(nextDeck);

        // currentFold becomes child 0, the card newCardOnWon recycles first; cardCurrent,
        // reparented last, stays the last child that checkSameCard and checkResult read.
        GameObject.Find("currentFold").transform.SetAsFirstSibling();

        resultText.text = string.Empty;

        foreach (GameObject g in onSubmitEnable)
        {
            g.SetActive(false);
        }

        cardsAdded.Clear();

        // The arrows come back on but only shake the input until a new bet sets isSubmitted.
        up.interactable = true;
        down.interactable = true;

        foreach (GameObject g in onSubmitDisable)
        {
            g.SetActive(true);
        }

        // Returns the coins to the heap for the next bet animation.
        ControllerHiLo.instance.resetCoinPos();
    }
}
