/*
 * Displays a purchase plan's price and coin amounts by copying them into three assigned UI Text
 * labels.
 */
using JsonData;
using UnityEngine;
using UnityEngine.UI;
using static JsonData.JsonUtils;

public class BuySpecialOffer : MonoBehaviour
{
    public Text Price;
    public Text OldChip;
    public Text NewChip;
    
    public void SetDetailOfOffer(GetBuyPlan plan)
    {
       
        // Only the price gets the "Rs. " prefix; coin strings are shown unchanged.
        Price.text = "Rs. " + plan.PlanPrice;
        OldChip.text = plan.Coins;
        NewChip.text = plan.TotalCoins;
        
    }
   
}
