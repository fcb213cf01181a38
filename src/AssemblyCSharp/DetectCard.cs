/*
 * Reveals one scratch card: the first drag hands this object to the mask camera and starts its
 * scratching coroutine. Releasing the pointer hides the card and turns its entry in the game data
 * into a message or a score gain. IsScratched is kept per card, while isScratchComplete is static
 * and shared by all cards.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System;
using JsonData;
using ScratchCardList = JsonData.JsonUtils.ScratchCardList;
namespace AssemblyCSharp
{
[RequireComponent(typeof(EventTrigger))]
public class DetectCard : MonoBehaviour,IDragHandler, IBeginDragHandler, IPointerUpHandler

{
    public MaskCamera maskCamera;
    public bool IsScratched;
    RaycastHit2D hit;
    public int index;
    private static bool isScratchComplete;
    private ScratchCardList data;
    void Start()
    {
        IsScratched = false;
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void OnDrag(PointerEventData eventData)

    {
    }

    /// <summary>
    /// Fed by the required EventTrigger; IsScratched is set right after the coroutine starts, so
    /// further drags on the same card do not start a second one.
    /// </summary>
    public void OnDrag(BaseEventData eventData)

    {
        Debug.Log("OnDrag..");
        if (!IsScratched)
        {
            Debug.Log("Down...");
            maskCamera.Dust = this.gameObject;
            StartCoroutine(maskCamera.Starts());
            this.gameObject.GetComponent<DetectCard>().IsScratched = true;
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
    }

    public void OnPointerUp(PointerEventData eventData)

    {
        Debug.Log("OnPointer UP");
        this.gameObject.SetActive(false);
        if (!isScratchComplete)
        {
            Debug.Log("Up...");
        }
        string message = string.Empty;
        PlayerDataModel loginData = PlayerConfig.GetPlayerData();
        // Entries longer than 10 characters are shown as text; shorter ones are parsed as integers
        // and added to the score, e.g. score "100" plus entry "50" saves "150".
        if (ScratchGameManager.ins.data.cards[index].Length > 10)
        {
            message = ScratchGameManager.ins.data.cards[index];
        }
        else {
            loginData.Score = (Convert.ToInt32(loginData.Score) + Convert.ToInt32(ScratchGameManager.ins.data.cards[index])).ToString();
            PlayerConfig.SavePlayerData(loginData);
            message = "You have win " + ScratchGameManager.ins.data.cards[index];
        }
        ScratchGameManager.ins.chipsLocalUpdate(message);
        GameController.Instance.updateScore("Points", loginData.Score.ToString(),"ScratchCard");
        isScratchComplete = true;
    }
}
}
