/*
 * Holds an Inspector reference to a RemoveCancelPopupHandler.
 */
using UnityEngine;
using UnityEngine.UI;
public class YesNoPopup_Gameobject : MonoBehaviour
{
    public RemoveCancelPopupHandler YesNoPopupHandler;
}
