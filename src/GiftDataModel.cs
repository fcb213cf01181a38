/*
 * A list of gifts of one type, each with an ID, cost and URL, plus a method name string.
 */
using UnityEngine;

public class GiftDataModel
{
	public string GiftType;
	public GiftData [] Gifts;
	public string MethodName;
}

public class GiftData
{
	public int GiftID;
	public double GiftCost;
	public string GiftURL;
}
