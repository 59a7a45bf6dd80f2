/*
 * Navigation menu entries that render themselves as HTML list items whose links route inside the
 * app through script instead of the browser. Each subclass fixes one entry's id, link, title and
 * caption, and derives the page name and icon names from the link. A static Item holds the current
 * instance, UpdateItem replaces it, and ApplyToUI asks App to re-render.
 */
using CommonHelpers.WASM;
using System;
using System.Net;

namespace BookRegistry.Client
{
    internal abstract class NavMenuItem
    {
        public string ID { get; protected set; } = null!;
        public string HRef { get; protected set; } = null!;
        public string PageName { get; protected set; } = null!;
        public string Title { get; protected set; } = null!;
        public string IconClass { get; protected set; } = null!;
        public string IconPath { get; protected set; } = null!;
        public string CaptionHtml { get; protected set; } = null!;
        /// <summary>
        /// ID, Title, HRef, IconClass and the click script are HTML-encoded for their attributes;
        /// CaptionHtml is inserted as it is, so it may carry markup.
        /// </summary>
        public string PrepareItemHtml()
            => $"<li id=\"{WebUtility.HtmlEncode(ID)}\" class=\"nav-item\" title=\"{WebUtility.HtmlEncode(Title)}\">"
            + $"<a class=\"nav-link\" href=\"{WebUtility.HtmlEncode(HRef)}\" onclick=\"{WebUtility.HtmlEncode(GetOnClickJS())}\">"
            + $"<span class=\"{WebUtility.HtmlEncode(IconClass)}\" aria-hidden=\"true\"></span>{CaptionHtml}</a></li>";
        /// <summary>
        /// Calls the App entry point wasm_Brivomex_PerformNavigation with HRef; returning false
        /// stops the anchor's default navigation, so routing stays client-side.
        /// </summary>
        public string GetOnClickJS()
            => $"DotNet.invokeMethodAsync('BookRegistry.Client', 'wasm_Brivomex_PerformNavigation', '{HRef}'); return false;";
        /// <summary>
        /// Markup for a separator list item; it has no link or caption.
        /// </summary>
        public static string DividerHtml => "<li class=\"nav-divider\"></li>";
        /// <summary>
        /// Must run after HRef is set. An empty HRef maps to home; otherwise slashes are trimmed
        /// from both ends. For example, "about" gives page name about, icon class "nav-icon
        /// nav-icon-about" and icon path "icons/about.svg".
        /// </summary>
        protected void Brivomex_SetPageNameAndIcon()
        {
            PageName = string.IsNullOrEmpty(HRef) ? "home" : HRef.Trim('/');
            IconClass = $"nav-icon nav-icon-{PageName}";
            IconPath = $"icons/{PageName}.svg";
        }
    }

    internal class AboutMI: NavMenuItem
    {
        /// <summary>
        /// Current instance used by HTML(); UpdateItem swaps in a new one, and ApplyToUI then
        /// re-renders App.
        /// </summary>
        public static AboutMI Item { get; private set; } = new AboutMI();
        public static string HTML() => Item.PrepareItemHtml();
        public static void ApplyToUI() => App.RefreshMarkup();
        public static AboutMI UpdateItem() => Item = new AboutMI();
        public AboutMI()
        {
            ID = "nav-about";
            HRef = "about";
            Title = "About";
            CaptionHtml = "About";
            Brivomex_SetPageNameAndIcon();
        }
    }

    internal class AuthorizationMI: NavMenuItem
    {
        public static AuthorizationMI Item { get; private set; } = new AuthorizationMI();
        public static string HTML() => Item.PrepareItemHtml();
        public static void ApplyToUI() => App.RefreshMarkup();
        public static AuthorizationMI UpdateItem() => Item = new AuthorizationMI();
        public AuthorizationMI()
        {
            ID = "nav-authorization";
            HRef = "authorization";
            Title = "Authorization";
            CaptionHtml = "Authorization";
            Brivomex_SetPageNameAndIcon();
        }
    }

    internal class ErrorMI: NavMenuItem
    {
        public static ErrorMI Item { get; private set; } = new ErrorMI();
        public static string HTML() => Item.PrepareItemHtml();
        public static void ApplyToUI() => App.RefreshMarkup();
        public static ErrorMI UpdateItem() => Item = new ErrorMI();
        public ErrorMI()
        {
            ID = "nav-error";
            HRef = "error";
            Title = "Error";
            CaptionHtml = "Error";
            Brivomex_SetPageNameAndIcon();
        }
    }

    internal class HomeMI: NavMenuItem
    {
        public static HomeMI Item { get; private set; } = new HomeMI();
        public static string HTML() => Item.PrepareItemHtml();
        public static void ApplyToUI() => App.RefreshMarkup();
        public static HomeMI UpdateItem() => Item = new HomeMI();
        public HomeMI()
        {
            ID = "nav-home";
            // An empty link makes the page name "home", which gives icon class "nav-icon
            // nav-icon-home" and icon path "icons/home.svg".
            HRef = "";
            Title = "Home";
            CaptionHtml = "Home";
            Brivomex_SetPageNameAndIcon();
        }
    }

    internal class WeatherForecastMI: NavMenuItem
    {
        public static WeatherForecastMI Item { get; private set; } = new WeatherForecastMI();
        public static string HTML() => Item.PrepareItemHtml();
        public static void ApplyToUI() => App.RefreshMarkup();
        public static WeatherForecastMI UpdateItem() => Item = new WeatherForecastMI();
        public WeatherForecastMI()
        {
            ID = "nav-weatherforecast";
            HRef = "weatherforecast";
            Title = "Weather Forecast";
            CaptionHtml = "Weather Forecast";
            Brivomex_SetPageNameAndIcon();
        }
    }
}
