/*
 * Holds one gift's id, price, type and image URL for a gift button. It loads the picture from the
 * URL through a coroutine and shows a loader while no sprite is present.
 */
using static JsonData.JsonUtils;
using System;
using UnityEngine;
using UnityEngine.UI;
using AssemblyCSharp;
using UnityEngine.Events;

public class GiftItemHandler : MonoBehaviour
{
    public string GiftImageURL;
    [HideInInspector]
    public double GiftAmount;
    public string GiftId;
    public string giftType;
    public Image GiftImage;
    public GameObject Loader;

    public void SetGiftInfo(JsonData.JsonUtils.GiftData giftData,string type)
    {
        GiftAmount = giftData.GiftAmount;
        GiftId = giftData.GiftID;
        GiftImageURL = giftData.GiftURL;
        giftType = type;
        // No download starts for an empty URL. The loader appears only if the image has no sprite
        // yet.
        if (!String.IsNullOrEmpty(GiftImageURL))
        {
            if (GiftImage.sprite == null)
            {
                Loader.SetActive(true);
            }
            StartCoroutine(CommonUtils.SetImageFromURL(GiftImageURL, GiftImage, Loader,null));
        }
    }
    public void onImageDownloaded()
    {
        GiftImage.color = new Color(255, 255, 255, 255);
        Loader.SetActive(false);
        print("LOADER STOPPED");

    }
}
