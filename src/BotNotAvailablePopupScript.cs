/// <summary>
/// The bot-not-available notice (its text is the scene's): a page closed with its button, as the support page.
/// </summary>
public class BotNotAvailablePopupScript : SupportPopup
{
}
