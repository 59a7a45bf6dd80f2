/*
 * Describes the About entry of the navigation dropdown; each HTML or ApplyToUI call builds a fresh
 * instance through UpdateItem, stores it in Item, then renders it as markup or applies its page
 * name and icon.
 */
using TELRENEX;

namespace BookRegistry.Client;

internal class AboutMI : NavMenuItem
{
	public static AboutMI Item { get; private set; } = new AboutMI();
	public static string HTML() => UpdateItem().PrepareItemHtml();
	public static void ApplyToUI() => UpdateItem().Brivomex_SetPageNameAndIcon();

	public static AboutMI UpdateItem()
	{
		var mi = new AboutMI();
		Item = mi;
		return mi;
	}//UpdateItem

	public AboutMI()
	{
		ID = "brivomex_MI_AboutA";
		HRef = "/about";
		PageName = "About";
		Title = "About BookRegistry app.";
		IconClass = "oi oi-info";
		CaptionHtml = PageName + " <span class='faint_text'>(</span><span class='"
			+ IconClass + "'></span><span class='faint_text'>)</span>";
	}//AboutMI.ctor
}//AboutMI class
