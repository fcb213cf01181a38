/*
 * Runs a higher/lower round, with all UI state read and written through UiManagerHiLo.ins.
 * onSubmit deals the face-up card and slides the coins to the bet spot. onUpDownArrow flips the
 * next card in two 90-degree turns, swapping its sprite halfway, and checkResult then compares
 * ranks with the last child of currentDeck. A win moves the card into currentDeck and sends child
 * 0 of currentDeck back to nextDeck, face down, as the next draw; reaching totalTurns pays out and
 * resets, while a loss resets after three seconds. Both static singletons must be set in Awake
 * before any button is pressed.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;


public class ControllerHiLo : MonoBehaviour
{

    /// <summary>
    /// Set in Awake; UiManagerHiLo calls into this object through it.
    /// </summary>
    public static ControllerHiLo instance;
    /// <summary>
    /// Consecutive wins this round, compared with totalTurns after each win and set back to 0 on
    /// payout or loss.
    /// </summary>
    public int handsWon;
    public int totalTurns;
    public Transform coinHeapTop;
    public Transform coinCenterWin;
    public Transform coinParent;
    public Transform coinCenterBet;
    /// <summary>
    /// Shapes each grow and shrink phase in _flashResult, sampled at progress 0..1.
    /// </summary>
    public AnimationCurve ac;

    AnimationsHiLo anim = new AnimationsHiLo();
    /// <summary>
    /// Stops a second shake from starting while one is running; it is set back one second later,
    /// matching the 1 s punch tween.
    /// </summary>
    bool canPunchRotation = true;
    void Awake()
    {
        instance = this;
    }

    public void onSubmit()
    {
        // Integer Random.Range excludes its top value, so the path is cards/A_B with A in 0..3 and
        // B in 2..14.
        UiManagerHiLo.ins.cardCurrent.sprite = Resources.Load("cards/" + Random.Range(0, 4) + "_" + Random.Range(2, 15), typeof(Sprite)) as Sprite;
        // Recorded so GiveWaitNextCard never deals this exact sprite again in the same round.
        UiManagerHiLo.ins.cardsAdded.Add(UiManagerHiLo.ins.cardCurrent.sprite);
        UiManagerHiLo.ins.cardCurrent.gameObject.SetActive(true);
        UiManagerHiLo.ins.cardFold.gameObject.SetActive(false);

        //anim
        onSubmitAnim();
    }

    public void onSubmitNotValid(Transform t)
    {
        if (canPunchRotation)
        {
            StartCoroutine(_onSubmitNotValid(t));
        }
    }

    IEnumerator _onSubmitNotValid(Transform t)
    {
        canPunchRotation = false;
        // Zeroed first so the punch swings around upright rather than around whatever angle the
        // field has.
        t.eulerAngles = new Vector3(0,0,0);
        anim.onSubmitNotValid(t);
        yield return new WaitForSeconds(1);
        canPunchRotation = true;
    }

    public void onUpDownArrow()
    {
        StartCoroutine("GiveWaitNextCard");
    }

    IEnumerator GiveWaitNextCard()
    {
        // The flip is two 90-degree turns: the first, 0.25 s long, leaves the card edge-on, so the
        // sprite can be swapped unseen after the 0.5 s wait.
        Vector3 targetAngle = UiManagerHiLo.ins.cardNext.transform.eulerAngles + new Vector3(0, 90, 0);

        anim.flipCard(UiManagerHiLo.ins.cardNext.transform, targetAngle, UiManagerHiLo.ins.cardNext.transform.eulerAngles, 0.25f);

        yield return new WaitForSeconds(0.5f);

        UiManagerHiLo.ins.cardNext.sprite = Resources.Load("cards/" + Random.Range(0, 4) + "_" + Random.Range(2, 15), typeof(Sprite)) as Sprite;
        // Keeps drawing until the new rank differs from the face-up card, so the guess can never
        // tie.
        while (checkSameCard())
        {
            print("SAME CARD FOUND!!!");
            UiManagerHiLo.ins.cardNext.sprite = Resources.Load("cards/" + Random.Range(0, 4) + "_" + Random.Range(2, 15), typeof(Sprite)) as Sprite;
        }
        // Redraws while this exact sprite has already been dealt this round, or a redraw has the
        // face-up card's rank again.
        while (UiManagerHiLo.ins.cardsAdded.Contains(UiManagerHiLo.ins.cardNext.sprite) || checkSameCard())
        {
            UiManagerHiLo.ins.cardNext.sprite = Resources.Load("cards/" + Random.Range(0, 4) + "_" + Random.Range(2, 15), typeof(Sprite)) as Sprite;
        }
        // Recorded so later draws this round skip it; ResetGame clears the list.
        UiManagerHiLo.ins.cardsAdded.Add(UiManagerHiLo.ins.cardNext.sprite);
        print(UiManagerHiLo.ins.cardNext.transform.eulerAngles + "startAngles");
        // Measured from the edge-on angle, so this second quarter turn brings the new face into
        // view.
        targetAngle = UiManagerHiLo.ins.cardNext.transform.eulerAngles + new Vector3(0, 90, 0);
        print(targetAngle);
        anim.flipCard(UiManagerHiLo.ins.cardNext.transform, targetAngle, UiManagerHiLo.ins.cardNext.transform.eulerAngles, 0.25f);

        // Gives the 0.25 s turn time to finish before the hand is judged.
        yield return new WaitForSeconds(1);
        checkResult();
    }

    /// <summary>
    /// Compares rank only. The face-up card is the last child of currentDeck, and Substring(2)
    /// drops a one-character prefix and the underscore, so a sprite named 3_12 yields 12. int.Parse
    /// throws if a name does not fit that pattern.
    /// </summary>
    public bool checkSameCard()
    {
        var childCount = UiManagerHiLo.ins.currentDeck.transform.childCount;
        var child = UiManagerHiLo.ins.currentDeck.GetChild(childCount - 1);

        var nonFoldedCard = child.GetComponent<UnityEngine.UI.Image>().sprite;
        print("sprite name : " + UiManagerHiLo.ins.cardNext.sprite.name.Substring(2));
        print("temps naem : " + nonFoldedCard.name.Substring(2));
        int nextNumber = int.Parse(UiManagerHiLo.ins.cardNext.sprite.name.Substring(2));
        int currentNumber = int.Parse(nonFoldedCard.name.Substring(2));
        if (nextNumber == currentNumber)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Uses the same lookup as checkSameCard. Example: caller up, next 11, current 7 gives a win;
    /// down with the same cards gives a loss. Equal ranks, or a caller other than up or down, match
    /// no branch and nothing happens.
    /// </summary>
    public void checkResult()
    {
        var childCount = UiManagerHiLo.ins.currentDeck.transform.childCount;
        var child = UiManagerHiLo.ins.currentDeck.GetChild(childCount - 1);

        var nonFoldedCard = child.GetComponent<UnityEngine.UI.Image>().sprite;
        int nextNumber = int.Parse(UiManagerHiLo.ins.cardNext.sprite.name.Substring(2));
        int currentNumber = int.Parse(nonFoldedCard.name.Substring(2));
        print(nextNumber + "_____" + currentNumber);


        ///if card is 'up'
        if (UiManagerHiLo.ins.caller == "up" && nextNumber > currentNumber)
        {
            print("WON!!!");
            onWonHand();
            return;
        }
        else if (UiManagerHiLo.ins.caller == "up" && nextNumber < currentNumber)
        {
            print("LOST!!!");
            onLostHand();
            return;
        }



        ///if card is 'down'
        else if (UiManagerHiLo.ins.caller == "down" && nextNumber > currentNumber)
        {
            print("LOST!!!");
            onLostHand();
            return;
        }
        else if (UiManagerHiLo.ins.caller == "down" && nextNumber < currentNumber)
        {
            print("WON!!!");
            onWonHand();
            return;
        }
    }

    /// <summary>
    /// Slides the new card onto the face-up spot and reparents it as the last child of currentDeck,
    /// so the next checkSameCard and checkResult read it as the face-up card.
    /// </summary>
    public void onWonHand()
    {
        handsWon++;
        UiManagerHiLo.ins._handsWon.text = handsWon.ToString();
        anim.MoveCardAnim(UiManagerHiLo.ins.cardNext.transform, UiManagerHiLo.ins.currentCardPos, UiManagerHiLo.ins.cardNext.transform.position, 0.5f);

        UiManagerHiLo.ins.cardNext.transform.SetParent(UiManagerHiLo.ins.currentDeck);
        StartCoroutine("newCardOnWon");
    }

    /// <summary>
    /// After the 0.5 s slide has ended, child 0 of currentDeck, the oldest card there, is folded,
    /// turned to the next-card angle and moved to nextDeck to become the next draw.
    /// </summary>
    IEnumerator newCardOnWon()
    {
        bool canMoveNewCard = true;
        yield return new WaitForSeconds(0.75f);
        print("Entered Coroutine");
        GameObject recycledCard = UiManagerHiLo.ins.currentDeck.GetChild(0).gameObject;
        recycledCard.GetComponent<UnityEngine.UI.Image>().sprite = UiManagerHiLo.ins.foldedSprite;
        recycledCard.transform.eulerAngles = UiManagerHiLo.ins.nextCardRot;
        recycledCard.transform.SetParent(UiManagerHiLo.ins.nextDeck);

        // Example: totalTurns 7 and betAmount 1000: the seventh win adds 7000 to totalCoins.
        if (handsWon == totalTurns)
        {
            canMoveNewCard = false;
            handsWon = 0;
            UiManagerHiLo.ins._handsWon.text = handsWon.ToString();
            print("You have won 7x chips!!!");
            UiManagerHiLo.ins.totalCoins.text = (int.Parse(UiManagerHiLo.ins.totalCoins.text) + int.Parse(UiManagerHiLo.ins.betAmount.text) * totalTurns).ToString();
            //on Win
            UiManagerHiLo.ins.resultText.text = "You Won...";
            StartCoroutine(_flashResult(UiManagerHiLo.ins.resultText.transform, 0.5f, 2));

            //anim
            onWinAnim();
            // Lets the result flash and the coin animation play before ResetGame puts the cards
            // back.
            yield return new WaitForSeconds(1.5f);
            yield return null;
            yield return null;
            yield return null;
            ChooseGameSceneScript.Instance.updateValues();
            UiManagerHiLo.ins.ResetGame();
        }
        // Skipped after a payout, because ResetGame has already restored the cards and the arrows.
        if (canMoveNewCard)
        {
            recycledCard.SetActive(true);
            // Starts at newCardOrigin and slides to newCard, the next-card position captured in
            // UiManagerHiLo.Start.
            recycledCard.transform.position = UiManagerHiLo.ins.newCardOrigin.transform.position;
            anim.MoveCardAnim(recycledCard.transform, UiManagerHiLo.ins.newCard, recycledCard.transform.position, 0.5f);
            // From here on, the recycled card is the one the arrows flip.
            UiManagerHiLo.ins.cardNext = recycledCard.GetComponent<UnityEngine.UI.Image>();
            yield return new WaitForSeconds(0.75f);
            // The arrow handlers turned both buttons off; they come back only once the new card
            // has arrived.
            UiManagerHiLo.ins.up.interactable = true;
            UiManagerHiLo.ins.down.interactable = true;
        }
    }

    /// <summary>
    /// updateValues runs at once, while the reset waits three seconds inside _lostHand.
    /// </summary>
    public void onLostHand()
    {
        UiManagerHiLo.ins.resultText.text = "Sorry You Lost...";
        StartCoroutine(_lostHand());
        ChooseGameSceneScript.Instance.updateValues();
    }

    IEnumerator _lostHand()
    {
        StartCoroutine(_flashResult(UiManagerHiLo.ins.resultText.transform, 0.5f, 2));
        yield return new WaitForSeconds(3f);
        // do some cleanup here
        UiManagerHiLo.ins.ResetGame();
        foreach (GameObject g in UiManagerHiLo.ins.onSubmitDisable)
        {
            g.SetActive(true);
        }
        // Clears the win streak so the next round starts from zero.
        handsWon = 0;
        UiManagerHiLo.ins._handsWon.text = handsWon.ToString();
    }

    /// <summary>
    /// Coins travel from the win spot back to the heap.
    /// </summary>
    public void onWinAnim()
    {
        print("enter win anim");
        StartCoroutine(coinsAnim(coinCenterWin, coinHeapTop));
    }

    /// <summary>
    /// Coins travel from the heap to the bet spot.
    /// </summary>
    public void onSubmitAnim()
    {
        StartCoroutine(coinsAnim(coinHeapTop, coinCenterBet));
    }

    /// <summary>
    /// Each coin child snaps to start and tweens to end over 0.5 s. Each coin starts three frames
    /// after the one before it, so they move as a stream instead of all at once.
    /// </summary>
    IEnumerator coinsAnim(Transform start, Transform end)
    {
        for (int i = 0; i < coinParent.childCount; i++)
        {
            anim.MoveCardAnim(coinParent.GetChild(i), end.position, start.position, 0.5f);
            yield return null;
            yield return null;
            yield return null;
        }
    }

    /// <summary>
    /// Puts every coin back at its parent's origin; ResetGame calls this.
    /// </summary>
    public void resetCoinPos()
    {
        for (int i = 0; i < coinParent.childCount; i++)
        {
            coinParent.GetChild(i).localPosition = Vector3.zero;
        }
    }

    /// <summary>
    /// Each vibration grows the scale by 1.25 over time seconds along ac, then shrinks it by the
    /// same factor. Example: scale 1, time 0.5, two vibrations: 1 to 1.25 to 1, twice, in about 2
    /// s. Each phase snaps to its exact end value, so frame timing cannot leave it partway.
    /// </summary>
    IEnumerator _flashResult(Transform t, float time, int vibrations)
    {
        float timer = 0;
        Vector3 _scale = t.localScale;
        for (int i = 0; i < vibrations; i++)
        {


            while (timer <= time)
            {
                t.localScale = Vector3.Lerp(_scale, _scale * 1.25f, ac.Evaluate(timer / time));
                timer += Time.deltaTime;
                yield return null;
            }

            t.localScale = _scale * 1.25f;
            _scale = t.localScale;
            timer = 0;


            while (timer <= time)
            {
                t.localScale = Vector3.Lerp(_scale, _scale / 1.25f, ac.Evaluate(timer / time));
                timer += Time.deltaTime;
                yield return null;
            }

            t.localScale = _scale / 1.25f;
            _scale = t.localScale;
            timer = 0;
        }
    }
}
