using UnityEngine;
using UnityEngine.UI;

public class setactive : MonoBehaviour {
	public GameObject source,destination;
	

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Each frame the destination's Image follows whether source is active in the hierarchy.
		if(source.activeInHierarchy == false){
			destination.GetComponent<Image>().enabled = false;
		}else if(source.activeInHierarchy == true){
			destination.GetComponent<Image>().enabled = true;
		}
	}
}
