/*
 * Runs one round of a five-card pick. A double tap on a card, accepted only while
 * UiManagerScratch.canPlay is set, deals random chip values to all five cards and flips the chosen
 * one; two seconds later the other four are flipped. The chosen card's coroutine then animates
 * coins to the counter, adds its value to the coin text and resets the board. firstCall and
 * lastCall are shared by all five flip coroutines and make sure only the chosen card's coroutine
 * opens the rest and pays out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class ControllerScratch : MonoBehaviour
{
    AnimationsHiLo anim = new AnimationsHiLo();

    public static ControllerScratch ins;
    
    /// <summary>
    /// Holds one chip value per card index 0–4, so cards, resultCards and resultCoins each need at
    /// least five entries.
    /// </summary>
    int[] coins = new int[5];

    int openedCardId;
    bool firstCall;
    bool lastCall;

    public int coinsCollected = 0;

    private void Awake() {
        ins = this;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void onDoubleTap(int id)
    {
        if(UiManagerScratch.ins.canPlay){
            openedCardId = id;
            resultSet();
            // Clearing canPlay blocks further picks until playButton sets it again.
            UiManagerScratch.ins.canPlay = false;
            Transform card = UiManagerScratch.ins.cards[id];
            Transform resultCard = UiManagerScratch.ins.resultCards[id];
            firstCall = true;
            StartCoroutine(_flipCard(card, resultCard));
        }
    }

    IEnumerator _flipCard(Transform card, Transform resultCard)
    {
        Vector3 targetAngle = card.eulerAngles + new Vector3(0f, 90f, 0f);
                
        anim.flipCard(card, targetAngle, card.eulerAngles, 0.25f);

        yield return new WaitForSeconds(0.25f);

        // The face-down card turns 90° to edge-on, then the result card takes its place at -90°
        // and turns the remaining 90°, so the two halves read as one flip.
        resultCard.position = card.position;
        resultCard.gameObject.SetActive(true);
        resultCard.eulerAngles = new Vector3(0f, -90f, 0);
        targetAngle = resultCard.eulerAngles + new Vector3(0f, 90f, 0f);
        anim.flipCard(resultCard, targetAngle, resultCard.eulerAngles, 0.25f);

        yield return new WaitForSeconds(2f);
        // Only the chosen card's coroutine sees firstCall as true. openOtherCards clears firstCall
        // before starting the others and sets lastCall afterwards, so this same coroutine takes
        // the payout branch next. The four others reach this point later and skip both branches.
        if(firstCall) {
            coinsCollected = coins[openedCardId];
            print(coinsCollected);
            openOtherCards();
        }
        if(lastCall) {
            lastCall = false;
            yield return new WaitForSeconds(2f);
            UiManagerScratch.ins.coinsAnimate.transform.position = UiManagerScratch.ins.resultCards[openedCardId].GetChild(2).position;
            UiManagerScratch.ins.coinsAnimate.SetActive(true);
            // Each coin child starts its move 0.1 s after the previous one, travelling from the
            // chosen result card's third child to coinFinalPos.
            for(int i=0; i< UiManagerScratch.ins.coinsAnimate.transform.childCount; i++)
            {
                anim.MoveCardAnim(UiManagerScratch.ins.coinsAnimate.transform.GetChild(i).transform, UiManagerScratch.ins.coinFinalPos.position, UiManagerScratch.ins.coinsAnimate.transform.GetChild(i).transform.position, 0.35f);
                yield return new WaitForSeconds(0.1f);
            }
            yield return new WaitForSeconds(0.5f);
            UiManagerScratch.ins.coinsAnimate.SetActive(false);
            // Adds the win to the displayed total: "500" plus 1234 gives "1734". int.Parse throws
            // if the label is not a whole number.
            UiManagerScratch.ins.coins.text = ((int.Parse(UiManagerScratch.ins.coins.text)) + coinsCollected).ToString();
            yield return new WaitForSeconds(2f);
            UiManagerScratch.ins.resetGame();
        }
    }

    void openOtherCards()
    {
        firstCall = false;
        for(int i=0 ; i<5 ; i++)
        {
            if(i != openedCardId){
                Transform card = UiManagerScratch.ins.cards[i];
                Transform resultCard = UiManagerScratch.ins.resultCards[i];                
                StartCoroutine(_flipCard(card, resultCard));
            }            
        }
        lastCall = true;
    }

    private void resultSet()
    {
        Text[] texts = UiManagerScratch.ins.resultCoins;
        for(int i=0; i<5; i++)
        {
            // The integer overload of Range excludes the upper bound, so each card gets 1 to 9999
            // chips.
            coins[i] = UnityEngine.Random.Range(1,10000);
            texts[i].text = coins[i].ToString()+" Chips";
        }
    }
}
