/*
 * Shows the sign-up popup with all five input fields cleared; hiding it only deactivates it and
 * leaves the text as typed.
 */
using UnityEngine;
using UnityEngine.UI;

public class SignupPopup : MonoBehaviour
{

    public InputField TextUserName, TextPassword,TextFirstName,TextLastName,TextEmail;

    public void ShowPopup()
    {
        TextUserName.text = null;
        TextPassword.text = null;
        TextFirstName.text = null;
        TextLastName.text = null;
        TextEmail.text = null;
        gameObject.SetActive(true);
    }
    public void HidePopup()
    {
        
        gameObject.SetActive(false);
    }



    }
