/*
 * Displays a pot amount in a UI Text and repositions the panel's GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class PotPanelPlaceholder : MonoBehaviour {

	public Text potValue = null;

	public void setPotValue(string value) {
		potValue.text = value;
	}

	public void resetPosition(Vector3 postion){
		this.gameObject.transform.position = postion;
	}
}
