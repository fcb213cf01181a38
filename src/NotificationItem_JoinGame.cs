using AssemblyCSharp;

/// <summary>
/// A buddy's invitation to a table in the notifications list. Accept joins that table: the buddy's room of the
/// invite's table name, as a buddy join.
/// </summary>
public class NotificationItem_JoinGame : NotificationItem_AddBuddy
{
	protected override void Accept()
	{
		GameController.Instance.JoinPrivateGame(GameType.PRIVATE_TABLE, Notification.TableName, string.Empty, string.Empty, string.Empty, "0", Notification.PrivateVariation, true);
	}
}
