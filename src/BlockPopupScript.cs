/// <summary>
/// The blocked-account message popup; shown like any message popup.
/// </summary>
public class BlockPopupScript : MessagePopupScript
{
}
