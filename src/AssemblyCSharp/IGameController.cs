/*
 * Declares the calls for connecting, logging in or out by password, guest sign-up or Facebook, and
 * requesting table lists; AttachScene names the IBaseScene that later receives the connection and
 * room results.
 */
namespace AssemblyCSharp
{
	/// <summary>
	/// What the scenes call on GameController.Instance.
	/// </summary>
	public interface IGameController
	{
		void AttachScene(IBaseScene BaseScene);
		void ConnectToServer();
		void UserLogin(string Password,string DoAction,string UserName);
		void GuestLogin(string Name,string Firstname,string LastName,string Email,string Password,string DoAction,string UserName);
		void Game_Logout(string UserID);
		void FacebookLogin(string FacebookId,string UserName,string Email,string ProfilePic,string FBFriendsIds);
		void GetRenraDexTableList(string Game,string UserLevel,string chaalType);
	}
}
