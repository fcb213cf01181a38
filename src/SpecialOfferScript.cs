/*
 * Builds a two-column grid of purchasable offers each time its list notification arrives while the
 * object is enabled. Earlier items are destroyed, and the plans' store keys go to IAPPurchaser.
 * The content height is then resized and one prefab item is created per plan. Subclasses choose a
 * different notification and plan array through ListNotification and Plans. Each item's button is
 * bound to its index, which later selects both the plan id to post and the store key to buy.
 */
using AssemblyCSharp;
using JsonData;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SpecialOfferScript : MonoBehaviour
{
	public const string GET_SPECIAL_OFFER = "getspecialoffer";
	public GameObject prefeb;
	public GameObject Content;
	public Text waiting;
	JsonUtils.GetBuyPlan[] plan;
	int rowCount ;
	int columCount = 2;
	int itemCount;
	int ContentHeight;
    List<GameObject> list = new List<GameObject>();
    List<string> PurchageListlist = new List<string>();

    /// <summary>
    /// The subscription exists only while the object is enabled, so a list posted while it is
    /// inactive is never shown.
    /// </summary>
    void OnEnable()
    {
        this.AddObserver(ShowSpecialOfferList, ListNotification);
    }

    void OnDisable()
    {
        this.RemoveObserver(ShowSpecialOfferList, ListNotification);
    }

    /// <summary>
    /// The notification whose PlanPurchagePojo this list shows, and which of its plans; the store's other lists
    /// (BuyListScript, VipBuyScript, BankPopupScript) change these.
    /// </summary>
    protected virtual string ListNotification { get { return GET_SPECIAL_OFFER; } }

    protected virtual JsonUtils.GetBuyPlan[] Plans(JsonUtils.PlanPurchagePojo Pojo)
    {
        return Pojo.NormalPlan;
    }

    void ShowSpecialOfferList(object sender, object args)
	{
		waiting.gameObject.SetActive (false);
        // Old items and store keys are cleared together, so plan, PurchageListlist and list stay
        // aligned by index.
        if(list.Count>0)
        {
            PurchageListlist.Clear();
            for (int i = 0; i < list.Count; i++)
            {
                GameObject t = list[i];
                Destroy(t);
            }
            list.Clear();
        }
		JsonUtils.PlanPurchagePojo PlanPurchagePojo = (JsonUtils.PlanPurchagePojo)args;
		plan = Plans(PlanPurchagePojo);
        
        for (int i = 0; i < plan.Length; i++)
        {
            PurchageListlist.Add(plan[i].StoreKey);
        }
       

        IAPPurchaser.Instance.InitializePurchasing(PurchageListlist,plan);

        itemCount = plan.Length;

		// With 0 or 1 plans the height is fixed at 670. With 5 plans, 5/2 gives 2 rows, and since
		// 2*2 < 5 a third row is added, so the height is 550*3+50 = 1700.
		if (itemCount < columCount)
		{
			rowCount = 1;
			ContentHeight = 670;
		}
		else
		{
			rowCount = itemCount / columCount;
			ContentHeight = 550 * rowCount + 50;
		}

		if (rowCount * columCount < itemCount)
		{
			rowCount++;
			ContentHeight = 550 * rowCount + 50;
		}

		RectTransform rowRectTransform = Content.GetComponent<RectTransform>();
		//set the height of the view, so that scroll rect will be adjusted accordingly
		if (rowRectTransform != null)
		{
			rowRectTransform.sizeDelta = new Vector2(rowRectTransform.rect.width, ContentHeight);
		}

		for (int i = 0; i < itemCount; i++)
		{
			GameObject newObj = Instantiate(prefeb);
			AddListenerToButton(newObj, i);
			// With false as the second argument, the item keeps its prefab-local layout rather
			// than its world position.
			newObj.transform.SetParent(gameObject.transform,false);

			BuySpecialOffer obj = newObj.GetComponent<BuySpecialOffer>();
			obj.SetDetailOfOffer(plan[i]);
			list.Add(newObj);
		}
	}

	/// <summary>
	/// The position is a parameter captured by the lambda, so each button keeps its own index
	/// instead of sharing a loop variable.
	/// </summary>
	public void AddListenerToButton(GameObject obj, int possition)
	{
		Button button = obj.GetComponent<Button>();
		button.onClick.AddListener(delegate {
			OnClickedButton(possition);
		});
	}
	/// <summary>
	/// The plan id is posted before the purchase starts. Both lookups use the index from when the
	/// list was built.
	/// </summary>
	void OnClickedButton(int i)
	{
		Debug.Log ("Clicked Button: " + i);
		this.PostNotification("BeforPurchageClick",plan[i].PlanId);
        IAPPurchaser.Instance.BuyProduct(PurchageListlist[i]);
    }
}
