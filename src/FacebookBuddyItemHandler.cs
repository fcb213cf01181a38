/*
 * Shows one Facebook friend: the picture is loaded from the Graph API picture endpoint for the
 * friend's id through CommonUtils.SetImageFromURL, and the name is the first and last name joined
 * by a space.
 */
using AssemblyCSharp;
using JsonData;
using UnityEngine;
using UnityEngine.UI;

public class FacebookBuddyItemHandler : MonoBehaviour
{

    /// <summary>
    /// Declared here but not used by any method of this class.
    /// </summary>
    public const string CHIPS_SEND_SUCCESS_FB = "chips_send_success_FB";

    [Header("Buddy Profile Contain")]
    public Image Player_Photo;
    public Text Player_Name;

    private JsonUtils.FacebookFriend _FacebookFriend;

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }

    // Use this for initialization
    void Start()
    {
    }

    public void SetItemValue(JsonUtils.FacebookFriend FacebookFriend)
    {
        _FacebookFriend = FacebookFriend;
        // The request asks for the large picture size and for SSL image resources, and the
        // friend's id is put straight into the path.
        string profilePhotoUrl = "https://graph.facebook.com/" + FacebookFriend.id + "/picture?type=large&return_ssl_resources=1";
        StartCoroutine(CommonUtils.SetImageFromURL(profilePhotoUrl, Player_Photo));
        Player_Name.text = FacebookFriend.first_name + " " + FacebookFriend.last_name;
    }
}
