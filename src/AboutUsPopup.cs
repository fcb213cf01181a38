/// <summary>
/// The about page: shown from the settings, closed with its button like the support page, which it is.
/// </summary>
public class AboutUsPopup : SupportPopup
{
}
