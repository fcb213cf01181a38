/*
 * Groups fixed address strings for store pages, an agent login page, a terms page and an icon
 * image; the market: and itms-apps: schemes open the Android and iOS store apps rather than a
 * browser.
 */
namespace AssemblyCSharp
{
	public class Urls
	{
		public const string PLAY_STORE_URL = "market://details?id=com.example.cardgame";
		public const string ITUNES_URL = "itms-apps://itunes.apple.com/us/app/card-game/id0000000000?ls=1&mt=8";
		public const string VIP_PLAN_URL = "http://agent.cardgame.example/login/newagent";
		
		public const string T_AND_C_URL = "https://admin.cardgame.example/PrivacyPolicy";
		
		public const string FB_LINK_URL_NEW = "https://play.google.com/store/apps/details?id=com.example.cardgameglobal&hl=en";

		public const string FB_LINK_URL_ICON = "https://lh3.googleusercontent.com/DDXUN8bEZqCG13UQYMBcxDIlsxpsN_CO9u4hYOMddhoAEfDi_y0SQciXFxbE0lyQZ0Xc=w300-rw";
		
	}
}
