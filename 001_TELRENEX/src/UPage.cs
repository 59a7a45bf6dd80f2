using Microsoft.AspNetCore.Components;

namespace TELRENEX
{
  /// <summary>
  /// Page-wide operations of the browser document: saved focus and scrolling, selection and the
  /// background focus. The page script (Page_* functions of wwwroot/js/telrenex.js) keeps the saved
  /// focus and scrolling between a save and its restore.
  /// </summary>
  public static class UPage
  {
    //-- focus
    /// <summary>
    /// Saves the element that has the focus now.
    /// </summary>
    public static bool SaveFocus(bool withSelectRestoring = false) => UJS.Invoke<bool>("Page_SaveFocus", null, withSelectRestoring);
    /// <summary>
    /// Saves the given element as the one to get the focus back; null saves the focused one.
    /// True when an element was saved.
    /// </summary>
    public static bool SaveFocus(ElementReference? elementRef, bool withSelectRestoring = false) => UJS.Invoke<bool>("Page_SaveFocus", elementRef, withSelectRestoring);
    public static void ResetSavedFocus() => UJS.Invoke("Page_ResetSavedFocus");
    /// <summary>
    /// Gives the focus back to the saved element (selecting its text when so saved), if the
    /// document has the focus.
    /// </summary>
    public static void RestoreFocus() => UJS.Invoke("Page_RestoreFocus");
    /// <summary>
    /// Moves the focus away from any control to the page background.
    /// </summary>
    public static void FocusBackground() => UJS.Invoke("Page_FocusBackground");
    public static void DeferredFocusBackground() => UJS.Invoke("Page_DeferredFocusBackground", 0);

    //-- scrolling
    public static USaveScrolling GetScrolling()
    {
      float[] xy = UJS.Invoke<float[]>("Page_GetScrolling");
      return new USaveScrolling(xy[0], xy[1]);
    }
    public static void ScrollTo(USaveScrolling scrolling) => UJS.Invoke("Page_ScrollTo", scrolling.Left, scrolling.Top);
    /// <summary>
    /// Remembers the scrolling of the page for RestoreScrolling.
    /// </summary>
    public static void SaveScrolling() => UJS.Invoke("Page_SaveScrolling");
    public static void RestoreScrolling() => UJS.Invoke("Page_RestoreScrolling");
    /// <summary>
    /// Scrolls the page to its top after the current event dispatch.
    /// </summary>
    public static void DeferredUnscroll() => UJS.Invoke("Page_DeferredUnscroll", 0);

    //-- selection
    public static void ClearSelection() => UJS.Invoke("Page_ClearSelection");
    public static void ClearSelectionDeferredUnscroll()
    {
      ClearSelection();
      DeferredUnscroll();
    }

    /// <summary>
    /// Forgets what the page held for the page that goes: its saved focus and scrolling.
    /// </summary>
    public static void ResetCurrentPage() => UJS.Invoke("Page_Reset");
  }
}
