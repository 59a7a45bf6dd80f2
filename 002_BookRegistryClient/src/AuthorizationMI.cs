/*
 * Describes the Authorization entry of the navigation dropdown, which shows an image instead of an
 * icon class; HTML and ApplyToUI each go through UpdateItem, so Item holds the most recently built
 * instance.
 */
namespace BookRegistry.Client;

internal class AuthorizationMI : NavMenuItem
{
	public static AuthorizationMI Item { get; private set; } = new AuthorizationMI();
	public static string HTML() => UpdateItem().PrepareItemHtml();
	public static void ApplyToUI() => UpdateItem().Brivomex_SetPageNameAndIcon();

	public static AuthorizationMI UpdateItem()
	{
		var mi = new AuthorizationMI();
		Item = mi;
		return mi;
	}//UpdateItem

	public AuthorizationMI()
	{
		ID = "brivomex_MI_AuthorizationA";
		HRef = "/authorization";
		PageName = "Authorization";
		Title = "Authorization page";
		IconPath = "images/nav_menu/authorization.png";
		// IconClass stays null here, so GetOnClickJS passes null for the class and the quoted
		// image path.
		CaptionHtml = PageName + " <span class='faint_text'>(</span><img src='" + IconPath + "' />"
			+ "<span class='faint_text'>)</span>";
	}//AuthorizationMI.ctor
}//AuthorizationMI class
