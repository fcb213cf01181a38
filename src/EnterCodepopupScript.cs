using UnityEngine;
using UnityEngine.UI;
using JsonData;

/// <summary>
/// The popup where a friend's referral code is typed: it is sent ("EnterCodeTableData", redeemreferral) and the
/// reply's status shown ("InvalidCode", "AlreadyRedeem", "SuccessRedeem").
/// </summary>
public class EnterCodepopupScript : MonoBehaviour
{
	public InputField CodeInput;
	public Button SubmitButton;
	public Text MessageText;

	void Start()
	{
		SubmitButton.onClick.AddListener(SubmitCode);
	}

	void OnEnable()
	{
		this.AddObserver(ShowStatus, "InvalidCode");
		this.AddObserver(ShowStatus, "AlreadyRedeem");
		this.AddObserver(ShowStatus, "SuccessRedeem");
	}

	void OnDisable()
	{
		this.RemoveObserver(ShowStatus, "InvalidCode");
		this.RemoveObserver(ShowStatus, "AlreadyRedeem");
		this.RemoveObserver(ShowStatus, "SuccessRedeem");
	}

	void SubmitCode()
	{
		if (string.IsNullOrEmpty(CodeInput.text))
		{
			MessageText.text = "Please enter a referral code";
			return;
		}
		this.PostNotification(ChooseGameSceneScript.EnterCodeTableData, CodeInput.text);
	}

	void ShowStatus(object sender, object args)
	{
		MessageText.text = ((JsonUtils.RefrralCodeData)args).Status;
	}
}
