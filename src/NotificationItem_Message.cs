/// <summary>
/// A buddy's message in the notifications list. Shows like a buddy request; the list finds each kind by its own type.
/// </summary>
public class NotificationItem_Message : NotificationItem_AddBuddy
{
}
