/*
 * Drives the opening screen. Any of the four language buttons hides LangContainer and reveals
 * buttonContaioner, without recording which language was picked. Guest opens the login popup, and
 * the sign-up button hides login and opens sign-up.
 */
using UnityEngine;
using UnityEngine.UI;

public class GlobalTeenpattidemo : MonoBehaviour
{
    public Button     Hindi;
    public Button     English;
    public Button     Maarathi;
    public Button     Gujrati;
    public Button     Guest;
    public Button     SignUpbtn;
    public GameObject SignUp;
    public GameObject Login;
    public GameObject buttonContaioner;
    public GameObject LangContainer;

    // Start is called before the first frame update
    void Start()
    {
        English.onClick.AddListener(LanguageSelected);
        Hindi.onClick.AddListener(LanguageSelected);
        Gujrati.onClick.AddListener(LanguageSelected);
        Maarathi.onClick.AddListener(LanguageSelected);
        Guest.onClick.AddListener(delegate
        {
            Login.GetComponent<LoginPopup>().ShowPopup();
            return;
        });
        SignUpbtn.onClick.AddListener(delegate
        {
            Login.GetComponent<LoginPopup>().HidePopup();
            SignUp.GetComponent<SignupPopup>().ShowPopup();
            return;
        });
    }

    void LanguageSelected()
    {
        LangContainer.SetActive(false);
        buttonContaioner.SetActive(true);
    }

    /// <summary>
    /// Deactivates both popup objects directly and does not call their popup methods.
    /// </summary>
    public void Hidepoup()
    {
        SignUp.SetActive(false);
        Login.SetActive(false);
    }
    public void HideLoginpoup()
    {
        Login.SetActive(false);
    }
}
