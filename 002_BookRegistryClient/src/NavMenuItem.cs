/*
 * Base for the navigation dropdown entries: subclasses fill the protected-settable properties in
 * their constructors, PrepareItemHtml turns them into an anchor whose click runs
 * Brivomex.DropdownItemA_OnClick, and Brivomex_SetPageNameAndIcon hands the same name and icons to
 * UBrivomex.SetPageNameDropdownIcon.
 */
namespace BookRegistry.Client;

internal abstract class NavMenuItem
{
	public string ID { get; protected set; } = "";
	public string HRef { get; protected set; } = "";
	public string PageName { get; protected set; } = "";
	public string Title { get; protected set; } = "";
	public string IconClass { get; protected set; }
	public string IconPath { get; protected set; }
	public string CaptionHtml { get; protected set; } = "";

	public string PrepareItemHtml()
	{
		return "<a id='" + ID + "' class='dropdown-item' title='" + Title
			+ "' href='/' tabindex='-1' onclick=\"" + GetOnClickJS() + "\">"
			+ CaptionHtml + "</a>";
	}//PrepareItemHtml

	public string GetOnClickJS()
	{
		// Example for Home: return Brivomex.DropdownItemA_OnClick('/','Home','oi oi-home',null),
		// where the null comes from JSStringArgOrNull because IconPath is unset.
		return "return Brivomex.DropdownItemA_OnClick('" + HRef + "','" + PageName + "',"
			+ JSStringArgOrNull(IconClass) + "," + JSStringArgOrNull(IconPath) + ")";
	}//GetOnClickJS

	public static string DividerHtml
		=> "<div class=\"dropdown-divider\" style=\"border-color: Silver\"></div>";

	protected NavMenuItem()
	{ }

	protected void Brivomex_SetPageNameAndIcon() => TELRENEX.UBrivomex.SetPageNameDropdownIcon(PageName, IconClass, IconPath);

	private string JSStringArgOrNull(string value) => value != null ? "'" + value + "'" : "null";
}//NavMenuItem class
