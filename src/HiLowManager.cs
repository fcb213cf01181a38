/*
 * Runs a higher/lower round on its own, without ControllerHiLo or UiManagerHiLo. onSubmit checks
 * and takes the bet and deals a face-up card. Each arrow press clones cardNext into nextDeck,
 * draws a sprite not yet in cardsDrawn, and compares its rank with cardCurrent. A win makes the
 * new card current and counts toward totalTurns, paying seven times the bet when the count is
 * reached; a loss clears cardsDrawn and folds the cards. Start wires the buttons and creates
 * cardsDrawn, so it must run before any press.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class HiLowManager : MonoBehaviour
{
    public Button submit;
    public Button up;
    public Button down;
    public Text betAmount;
    public InputField inputBet;
    public Text totalCoins;
    public string diamonds;
    public Image cardCurrent;
    public Image cardNext;
    public Text _handsWon;
    public Image cardFolded;
    public Image nextCardFold;
    public int totalTurns;
    public GameObject[] onSubmitDisable;
    public Text yourBet;
    public Text winingPrize;
    public Transform currentDeck;
    public Transform nextDeck;
    public int handsWon;

    /// <summary>
    /// Every sprite dealt this round; getNextCard redraws on a match and onLostHand clears it.
    /// </summary>
    public List<Sprite> cardsDrawn = null;

    /// <summary>
    /// Set by the arrow handlers just before getNextCard reads it.
    /// </summary>
    string caller;
    RectTransform currentCardPos;
    RectTransform nextCardPos;
    bool firstcall = true;


    void Start()
    {
        currentCardPos = cardCurrent.GetComponent<RectTransform>();
        nextCardPos = cardNext.GetComponent<RectTransform>();
        cardsDrawn = new List<Sprite>();
        // The arrows stay off until a bet is accepted.
        up.interactable = false;
        down.interactable = false;

        submit.onClick.AddListener(() => { onSubmit(); });
        up.onClick.AddListener(() => { upArrow(); });
        down.onClick.AddListener(() => { downArrow(); });
    }

    public void onSubmit()
    {
        // The bet needs non-empty input and betAmount within 1000..200000 inclusive. int.Parse
        // throws on non-numeric text. It must also not exceed the coins held.
        if (inputBet.text != string.Empty && int.Parse(betAmount.text) >= 1000 && int.Parse(betAmount.text) <= 200000)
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
            StartCoroutine(makeTheFirstCard());
            print("submit bet...");
            up.interactable = true;
            down.interactable = true;
            // Subtracts the number typed in inputBet. Example: 50000 coins with 2000 typed leaves
            // 48000.
            totalCoins.text = (int.Parse(totalCoins.text) - int.Parse(inputBet.text)).ToString();
            yourBet.transform.gameObject.SetActive(true);
            winingPrize.transform.gameObject.SetActive(true);
            yourBet.text = ":- You bet amount is " + int.Parse(inputBet.text).ToString() + " -:";
            // The prize shown is betAmount times 7, so a 2000 bet shows 14000.
            winingPrize.text = ":- Winning amount is " + (int.Parse(betAmount.text) * 7).ToString() + " -:";
        }
        else
        {
            print("enter a valid amount...");
        }
    }

    public void upArrow()
    {
        caller = "up";
        StartCoroutine("getNextCard");
    }
    public void downArrow()
    {
        caller = "down";
        StartCoroutine("getNextCard");
    }

    /// <summary>
    /// The fold card starts a 0.5 s quarter turn but is hidden one frame later. The face card is
    /// then set edge-on at 90 degrees and turned back to 0, so it appears to flip open.
    /// </summary>
    IEnumerator makeTheFirstCard()
    {
        handsWon = 0;
        cardCurrent.gameObject.SetActive(false);
        cardCurrent.sprite = Resources.Load("cards/" + Random.Range(0, 4) + "_" + Random.Range(2, 15), typeof(Sprite)) as Sprite;
        cardFolded.transform.DOLocalRotate(new Vector3(0f, -90f, 0f), 0.5f);
        yield return null;
        cardFolded.gameObject.SetActive(false);
        cardCurrent.transform.eulerAngles = new Vector3(0f, 90f, 0f);
        cardCurrent.gameObject.SetActive(true);
        cardCurrent.transform.DOLocalRotate(new Vector3(0f, 0f, 0f), 0.5f);
        cardsDrawn.Add(cardCurrent.sprite);
    }

    /// <summary>
    /// Clones whatever cardNext currently points to; after a draw, that is the previous clone,
    /// since cardNext is reassigned below.
    /// </summary>
    IEnumerator getNextCard()
    {
        Image cardNew = Instantiate(cardNext);
        cardNew.transform.SetParent(nextDeck.transform);
        cardNew.transform.position = nextCardFold.transform.position;
        cardNew.transform.localScale = new Vector3(1, 1, 1);
        cardNew.sprite = nextCardFold.sprite;
        cardNew.gameObject.SetActive(false);
        cardNew.sprite = Resources.Load("cards/" + Random.Range(0, 4) + "_" + Random.Range(2, 15), typeof(Sprite)) as Sprite;
        // On a duplicate sprite this instance drops its copy, stops, and a fresh one draws again.
        // The else branch is skipped, so this run does nothing more.
        if (cardsDrawn.Contains(cardNew.sprite))
        {
            Destroy(cardNew.gameObject);
            StopCoroutine("getNextCard");
            StartCoroutine("getNextCard");
        }
        else
        {
            nextCardFold.transform.DOLocalRotate(new Vector3(0f, -90f, 0f), 0.5f);
            yield return null;
            nextCardFold.gameObject.SetActive(false);
            cardNew.transform.eulerAngles = new Vector3(0f, 90f, 0f);
            cardNew.gameObject.SetActive(true);
            cardNew.transform.DOLocalRotate(new Vector3(0f, 0f, 0f), 0.5f);
            cardsDrawn.Add(cardNew.sprite);

            // Ranks come from the sprite name after its first two characters, so 1_9 gives 9.
            // Equal ranks match no branch below, so nothing is decided for that press.
            int numberNext = int.Parse(cardNew.sprite.name.Substring(2));
            int numberCurrent = int.Parse(cardCurrent.sprite.name.Substring(2));
            print(numberNext + "_____" + numberCurrent);
            // Stored before the hand is judged, so onWonHand and onLostHand act on the new card.
            cardNext = cardNew;

            if (caller == "up" && numberNext > numberCurrent)
            {
                print("WON!!!");
                onWonHand();
            }
            else if (caller == "up" && numberNext < numberCurrent)
            {
                print("LOST!!!");
                onLostHand();
            }
            else if (caller == "down" && numberNext > numberCurrent)
            {
                print("LOST!!!");
                onLostHand();
            }
            else if (caller == "down" && numberNext < numberCurrent)
            {
                print("WON!!!");
                onWonHand();
            }
        }
    }

    public void resetCardsDrawn()
    {
        cardsDrawn.Clear();
    }

    public void onWonHand()
    {
        handsWon++;
        _handsWon.text = handsWon.ToString();
        // The coroutine runs up to its first yield right away, so its DOMove targets the old
        // cardCurrent position before the assignment below replaces it.
        StartCoroutine("moveNextToCurrent");
        cardNext.transform.SetParent(currentDeck);
        // The won card is the one the next guess is judged against.
        cardCurrent = cardNext;
        // Example: totalTurns 5 and betAmount 1000: the fifth win adds 7000.
        if (handsWon == totalTurns)
        {
            print("You have won 7x chips!!!");
            totalCoins.text = (int.Parse(totalCoins.text) + int.Parse(betAmount.text) * 7).ToString();
        }
    }

    /// <summary>
    /// Clears the drawn list so every card can be dealt again, folds both cards, turns the arrows
    /// off until the next bet, and re-shows the bet controls. The stake stays lost.
    /// </summary>
    public void onLostHand()
    {
        up.interactable = false;
        down.interactable = false;
        inputBet.text = string.Empty;
        yourBet.transform.gameObject.SetActive(false);
        winingPrize.transform.gameObject.SetActive(false);
        resetCardsDrawn();
        // Only the sprites change, on whichever images cardNext and cardCurrent point to by now;
        // after wins those are clones.
        cardNext.sprite = cardFolded.sprite;
        cardCurrent.sprite = cardFolded.sprite;
        foreach (GameObject g in onSubmitDisable)
        {
            g.SetActive(true);
        }
        handsWon = 0;
        _handsWon.text = handsWon.ToString();
    }

    /// <summary>
    /// Only the tween matters; the 0.75 s wait has nothing after it.
    /// </summary>
    IEnumerator moveNextToCurrent()
    {
        cardNext.transform.DOMove(cardCurrent.transform.position, 0.5f);
        yield return new WaitForSeconds(0.75f);
    }
}
