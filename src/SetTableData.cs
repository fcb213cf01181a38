/*
 * Fills one table row in a list: background colour by ColorType, name, boot, max pot, occupancy
 * text and a fill bar.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetTableData : MonoBehaviour
{

    public Text TableName, BootAmt, MaxPot, AvailPlayer;
    public Image BgImage,FilledImage;
    public void SetDetailOfTable(JsonData.JsonUtils.RenraDexTable Table, int ColorType)
    {
        // ColorType 0 gets one background colour and any other value gets the second, so callers
        // can alternate rows.
        if (ColorType == 0)
        {
            BgImage.GetComponent<Image>().color = new Color32(175, 155, 155, 255);
        }
        else
        {
            BgImage.GetComponent<Image>().color = new Color32(231, 193, 225, 255);
        }

        TableName.text = Table.TableName;
        BootAmt.text = Table.InitialBet;
        MaxPot.text = Table.MaxPot;
        AvailPlayer.text = Table.OccupentPlayer + " / " + Table.MaxPlayer;
        // 0.14285715 is 1/7, so the bar fills by occupants out of seven, e.g. 3 occupants gives
        // about 0.43.
        FilledImage.fillAmount = float.Parse((.14285715F * float.Parse(Table.OccupentPlayer)).ToString());


    }
}
