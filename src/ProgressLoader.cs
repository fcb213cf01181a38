using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ProgressLoader : MonoBehaviour {

	public Image RotateImage;
	public Text ProgressTextView;
	string ProgressText;
	string InitialText;

	// Use this for initialization
	void OnEnable () {
		// InitialText is captured on the first enable, so Show() with no argument restores whatever
		// text the view had at start; a message given to the first Show(message) is kept. Hiding
		// stops the animation, and each enable starts it again.
		if (InitialText == null) InitialText = ProgressTextView.text;
		if (ProgressText == null) ProgressText = InitialText;
		StartCoroutine (AnimateLoadingText());
	}
	
	/// <summary>
	/// A lerp factor of 1 jumps straight to the target, turning the image 10 degrees clockwise
	/// every fixed step.
	/// </summary>
	void FixedUpdate(){
		RotateImage.transform.rotation = Quaternion.Lerp (RotateImage.transform.rotation,Quaternion.Euler(0,0, RotateImage.transform.rotation.eulerAngles.z - 10f),1) ;
	}


	public void Show(){
		ProgressText = InitialText;
		gameObject.SetActive (true);
	}

	public void Show(string Message){
		ProgressText = Message;
		gameObject.SetActive (true);
	}

	public void Hide(){
		gameObject.SetActive (false);
	}

	/// <summary>
	/// Cycles one, two and three dots once per second; a new Show message takes effect on the next
	/// tick.
	/// </summary>
	IEnumerator AnimateLoadingText(){
		int amt = 1;
		while (true) {
			string ProgressString = ProgressText;
			ProgressString = ProgressString + new string ('.', amt);
			if (amt == 3) {
				amt = 1;
			} else {
				amt++;
			}
			ProgressTextView.text = ProgressString;
			yield return new WaitForSeconds (1f);
		}
	}
}
