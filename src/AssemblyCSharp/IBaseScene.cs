namespace AssemblyCSharp
{
	/// <summary>
	/// The scene GameController reports the server's connection and room results to.
	/// </summary>
	public interface IBaseScene
	{
		void ServerConnected();
		void ServerDisconnected();
		void LoginSuccessfully();
		void RoomJoinSuccess();
		void RoomJoinFailure();
	}
}
