/*
 * Labels a gift-type button with its title and keeps the type key used to filter gift items.
 */
using static JsonData.JsonUtils;
using UnityEngine;
using UnityEngine.UI;

public class GiftTypeHandler : MonoBehaviour
{
    [HideInInspector]
    public string GiftType;
    string GiftTitle;
    public Text TxtGiftType;
    public void SetGiftType(string gifttitle, string gifttype)
    {
        GiftTitle = gifttitle;
        GiftType = gifttype;
        TxtGiftType.text = gifttitle;
    }
}
