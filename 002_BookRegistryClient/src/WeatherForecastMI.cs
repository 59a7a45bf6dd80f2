/*
 * Describes the Weather forecast entry of the navigation dropdown, routed to /fetchdata; each HTML
 * or ApplyToUI call builds a fresh instance through UpdateItem and stores it in Item.
 */
namespace BookRegistry.Client;

internal class WeatherForecastMI : NavMenuItem
{
	public static string HTML() => UpdateItem().PrepareItemHtml();
	public static void ApplyToUI() => UpdateItem().Brivomex_SetPageNameAndIcon();

	public static WeatherForecastMI Item { get; private set; } = new WeatherForecastMI();

	public static WeatherForecastMI UpdateItem()
	{
		var mi = new WeatherForecastMI();
		Item = mi;
		return mi;
	}//UpdateItem

	public WeatherForecastMI()
	{
		ID = "brivomex_MI_WeatherForecastA";
		HRef = "/fetchdata";
		PageName = "Weather forecast";
		// &#xA; is an HTML character reference for a line feed, so the tooltip shows the
		// parenthesized part on a second line.
		Title = "Weather forecast&#xA;(Fetch-data page)";
		IconClass = "oi oi-cloudy";
		CaptionHtml = PageName + " <span class='faint_text'>(</span><span class='" + IconClass + "'></span><span class='faint_text'>)</span>";
	}//WeatherForecastMI.ctor
}//WeatherForecastMI class
