using System.Collections.Generic;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;

namespace TELRENEX
{
  // State of the page frame ("main page": drop-down menu, page name, icon, problem indication) and
  // the element operations on it; 017 UBrivomex.cs holds the members that use them. The frame
  // itself is markup of wwwroot/index.html, driven by the script object "mainpageInterop".
  public static partial class UBrivomex
  {
    private static bool m_IsInitialized;
    private static ComponentBase m_CurrentPopup;
    private static readonly List<ModalPopupRecord> m_ModalPopupRecords = new List<ModalPopupRecord>();

    private static string m_CachedMenuItemsHTML;
    private static string m_CachedPageNameHTML;
    private static string m_CachedDropdownIconClassName;
    private static string m_CachedDropdownIconPath;
    private static string m_CachedDropdownIconHTML;

    /// <summary>
    /// The frame starts with its problem area shown ("loading"), so the first location change
    /// (ResetOperationFailure) puts the cached menu, page name and icon into it.
    /// </summary>
    private static bool m_HasProblemIndication = true;
    private static bool m_HasErrorIndication;
    private static bool m_HasAbandomentIndication;

    private static ElementReference? m_ElementReferanceCache;
    private static IJSInProcessObjectReference m_BrivomexModuleRef;

    public static void SetInnerHtml(string id, string innerHTML) => UBrowserJS.InvokeVoid("mainpageInterop.SetInnerHtml", id, innerHTML);
    public static void Enable(string id, bool enable = true) => UBrowserJS.InvokeVoid("mainpageInterop.Enable", id, enable);
    public static void SetVisible(string id, bool visible = true) => UBrowserJS.InvokeVoid("mainpageInterop.SetVisible", id, visible);
    public static void Collapse(string id) => UBrowserJS.InvokeVoid("mainpageInterop.Collapse", id);
    public static void UseClass(string id, string className, bool use = true) => UBrowserJS.InvokeVoid("mainpageInterop.UseClass", id, className, use);

    /// <summary>
    /// Shows a fatal error in the frame; unlike a problem indication it is never reset.
    /// </summary>
    internal static void SetErrorIndication(string errorMessage)
    {
      if (m_HasErrorIndication) return;
      m_HasErrorIndication = true;
      SetInnerHtml("ProblemText", UText.EscapeAndVisualizeText_Html(errorMessage ?? "Fatal error."));
      UBrowserJS.InvokeVoid("mainpageInterop.SetDropdownIcon", "fas fa-times-circle AFXRed", null);
      SetVisible("Mainpage_Problem", true);
      Enable("MainPageDropDownButton", false);
      Collapse("MainPageDropDownMenu");
      SetVisible("Popup_ExclamationMI", false);
      SetVisible("Popup_ErrorMI", true);
      SetVisible("Popup_AbandomentMI", false);
    }

    private partial class ModalPopupRecord
    {
      public ModalPopupRecord(ComponentBase dialogComponent, ElementReference dialogContentRef)
      {
        DialogComponent = dialogComponent;
        DialogContentRef = dialogContentRef;
      }
    }
  }
}
