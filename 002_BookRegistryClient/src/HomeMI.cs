/*
 * Describes the Home entry of the navigation dropdown, routed to the site root; UpdateItem builds
 * a fresh instance and stores it in Item, and both HTML and ApplyToUI go through it.
 */
namespace BookRegistry.Client;

internal class HomeMI : NavMenuItem
{
	public static HomeMI UpdateItem()
	{
		var mi = new HomeMI();
		Item = mi;
		return mi;
	}//UpdateItem

	public static HomeMI Item { get; private set; } = new HomeMI();
	public static string HTML() => UpdateItem().PrepareItemHtml();
	public static void ApplyToUI() => UpdateItem().Brivomex_SetPageNameAndIcon();

	public HomeMI()
	{
		ID = "brivomex_MI_HomeA";
		HRef = "/";
		PageName = "Home";
		Title = "Home page";
		IconClass = "oi oi-home";
		CaptionHtml = PageName + " <span class='faint_text'>(</span><span class='" + IconClass + "'></span>"
			+ "<span class='faint_text'>)</span>";
	}//HomeMI.ctor
}//HomeMI class
