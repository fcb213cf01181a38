/// <summary>
/// The lobby's overlay while the daily bonus is fetched; the same as the login overlay.
/// </summary>
public class BonusOverlay : LoginOverlay
{
}
