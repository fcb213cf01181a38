using UnityEngine;

public class ShowViewIndex : MonoBehaviour {

	private int SiblingIndex;

	// Use this for initialization
	void Start () {
		// The parent's index, recorded once in Start; Reset puts the parent back at this index.
		SiblingIndex = this.gameObject.transform.parent.gameObject.GetComponent<RectTransform> ().GetSiblingIndex ();
	}
	
	public void SetPositionOnTop()
	{
		// A higher sibling index draws later, so on top. This moves the parent, not this object.
		this.gameObject.transform.parent.gameObject.GetComponent<RectTransform> ().SetSiblingIndex (26);
	}

	public void Reset()
	{
		this.gameObject.transform.parent.gameObject.GetComponent<RectTransform> ().SetSiblingIndex (SiblingIndex);
	}
}
