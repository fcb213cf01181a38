using JsonData;
using UnityEngine;
using UnityEngine.UI;
using static JsonData.JsonUtils;

public class BuySpecialOffer : MonoBehaviour
{
    public Text Price;
    public Text OldChip;
    public Text NewChip;
    
    public void SetDetailOfOffer(GetBuyPlan plane)
    {
       
        Price.text = "Rs. " + plane.PlanPrice;
        // Coins and TotalCoins are shown exactly as given, with no number formatting.
        OldChip.text = plane.Coins;
        NewChip.text = plane.TotalCoins;
        
    }
   
}
