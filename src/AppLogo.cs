using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class AppLogo : MonoBehaviour {
	/// <summary>
	/// Every lifecycle method is empty, so this image is only stored.
	/// </summary>
	public Image bgWheelImage;


	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
	}

	void FixedUpdate () {
	}
}
