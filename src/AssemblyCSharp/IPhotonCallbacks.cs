using System;

namespace AssemblyCSharp
{
	// What PhotonManager tells its one attached listener (GameController in the lobby scenes, TeenPattiController at the table).
	public interface IPhotonCallbacks
	{
		void ServerConnected();
		void ConnectedToMaster();
		void ServerDisconnected();
		void RoomJoined();
		void RoomCreated();
		void RandomRoomJoinFailed();
		void RoomJoinFailed();
		void PlayerPropertiesChanged(PhotonPlayer Player, ExitGames.Client.Photon.Hashtable Properties);
		void RoomPropertiesChanged(ExitGames.Client.Photon.Hashtable Properties);
		void PlayerConnected(PhotonPlayer Player);
		void PlayerDisconnected(PhotonPlayer Player);
		void OnLoginApiSuccess(PlayerDataModel PlayerData);
	}
}
