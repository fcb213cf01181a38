/// <summary>
/// A buddy's invitation to a table in the notifications list. Shows like a buddy request; the list finds each kind by its own type.
/// </summary>
public class NotificationItem_JoinGame : NotificationItem_AddBuddy
{
}
