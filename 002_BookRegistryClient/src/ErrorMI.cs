/*
 * Describes the error-info entry of the navigation dropdown, whose caption shows an icon only if
 * UBreakdown.HasErrorInfo is true when the instance is built. Its markup sits in a div with a
 * fixed id, so ApplyToUI can rebuild the item and replace that div's content.
 */
namespace BookRegistry.Client;

using TELRENEX;

internal class ErrorMI : NavMenuItem
{
	public static string HTML() => $"<div id=\"brivomex_MI_ErrorDIV\">{UpdateItem().PrepareItemHtml()}</div>";

	public static void ApplyToUI()
	{
		UpdateItem().Brivomex_SetPageNameAndIcon();
		UBrivomexMI.SetInnerHtml("brivomex_MI_ErrorDIV", Item.PrepareItemHtml());
	}//ApplyToUI

	public static ErrorMI Item { get; private set; } = new ErrorMI();

	public static ErrorMI UpdateItem()
	{
		var mi = new ErrorMI();
		Item = mi;
		return mi;
	}//UpdateItem

	public ErrorMI()
	{
		ID = "brivomex_MI_ErrorA";
		HRef = "/error";
		PageName = "Error";
		Title = "Application error-info&#xA;(Error description page)";
		IconPath = "images/nav_menu/error.png";
		// The caption is fixed per instance, so a changed error state shows only after UpdateItem
		// builds a new item.
		CaptionHtml = (UBreakdown.HasErrorInfo
				? "<img src='" + IconPath + "' />&nbsp;&nbsp;"
				: "")
			+ "App.error info (last error)";
	}//ErrorMI.ctor
}//ErrorMI class
