using UnityEngine;

namespace AssemblyCSharp
{
	public static class PhotonUtils
	{
		// Puts the saved profile in the local Photon player's "profile" property, with its Photon actor number, before a join.
		public static void SaveUserInPhoton()
		{
			PlayerDataModel PlayerData = PlayerConfig.GetPlayerData();
			if (PlayerData == null) {
				return;
			}
			PlayerData.PhotonID = PhotonNetwork.player.ID;
			PlayerConfig.SavePlayerData(PlayerData);
			ExitGames.Client.Photon.Hashtable Properties = new ExitGames.Client.Photon.Hashtable();
			Properties["profile"] = JsonUtility.ToJson(PlayerData);
			PhotonNetwork.player.SetCustomProperties(Properties);
		}
	}
}
