/*
 * Holds one card's number, type and resource name; Awake stores the instance statically.
 */
using UnityEngine;

public class HiLowCardProperty : MonoBehaviour
{
    public static HiLowCardProperty ins;
    public int cardNumber;
    public int cardType;
    public string resourceName;
    void Awake () {
		ins = this;
    }
}
