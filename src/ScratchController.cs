/*
 * Settles a scratched card on pointer release like DetectCard, but hides nothing and also charges
 * hammers.
 */
using UnityEngine;
using System;
using AssemblyCSharp;

public class ScratchController : MonoBehaviour {
    public int index;
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    public void onPointerUp()
    {
        Debug.Log("OnPointer UP");
        string message = string.Empty;
        PlayerDataModel loginData = PlayerConfig.GetPlayerData();
        // Long entries are a text prize; short ones are chips added to the score, e.g. score "100"
        // and entry "20" give "120".
        if (ScratchGameManager.ins.data.cards[index].Length > 10)
        {
            message = ScratchGameManager.ins.data.cards[index];
        }
        else {
            loginData.Score = (Convert.ToInt32(loginData.Score) + Convert.ToInt32(ScratchGameManager.ins.data.cards[index])).ToString();
            message = "You have won " +ScratchGameManager.ins.data.cards[index] +" chips";
        }
        
        // Two hammers are taken on every reveal whatever the prize, and one save stores both the
        // hammer and the score changes.
        loginData.Hammer = "" + (Convert.ToInt32(loginData.Hammer) - 2);
        PlayerConfig.SavePlayerData(loginData);
        ScratchGameManager.ins.chipsLocalUpdate(message);
        GameController.Instance.updateScore("Points", loginData.Score.ToString(),"ScratchCard");
    }
}
