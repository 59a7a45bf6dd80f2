using Microsoft.AspNetCore.Components;

//
// TELRENEX.UHtmlElement is a static utility class that defines
// extension methods for the nullable ElementReference struct.
// An ElementReference instance encapsulates a reference to an HTML element in the browser's DOM.
// ElementReference is defined as a struct and thus can be treated as if it were
// a built-in primitive type.
// Unlike an ElementReference value, a variable of type nullable ElementReference can reference a null value.
// Nullable ElementReference variables thus behave like primitive nullable versions (i.e., int?, bool?, float?, or double?).
//

#pragma warning disable SA1009 // Closing parenthesis must not be preceded by a space
#pragma warning disable SA1210 // Using directives must be ordered alphabetically by namespace

namespace TELRENEX
{
  /// <summary>
  /// Class UHtmlElement is a static utility class that defines extension methods for HTML elements.
  /// </summary>
  public static class UHtmlElement
  {
    /// <summary>
    /// Determines whether a nullable HTML element reference has an HTML 'id' attribute.
    /// </summary>
    public static bool HasId(this ElementReference? elementRef) => elementRef.GetId() is not null;

    /// <summary>
    /// Returns the value of an HTML element's 'id' attribute.
    /// </summary>
    public static string? GetId(this ElementReference? elementRef) =>
      elementRef.HasValue ? UJS.Invoke<string?>("Element_GetId", elementRef.Value) : null;

    /// <summary>
    /// Determines whether an HTML element is enabled.
    /// </summary>
    public static bool IsEnabled(this ElementReference? elementRef) => elementRef is not null && !elementRef.IsDisabled();

    /// <summary>
    /// Determines whether an HTML element is disabled.
    /// </summary>
    public static bool IsDisabled(this ElementReference? elementRef) =>
      elementRef.HasValue && UJS.Invoke<bool>("Element_IsDisabled", elementRef.Value);

    /// <summary>
    /// Determines whether an HTML element has an attribute with the specified name.
    /// </summary>
    public static bool HasAttribute(this ElementReference? elementRef, string attributeName) =>
      elementRef is not null && UJS.Invoke<bool>("Element_HasAttribute", elementRef, attributeName);

    /// <summary>
    /// Returns the value of an HTML element's attribute named 'attributeName'.
    /// </summary>
    public static string? GetAttribute(this ElementReference? elementRef, string attributeName) =>
      elementRef is not null ? UJS.Invoke<string?>("Element_GetAttribute", elementRef, attributeName) : null;

    /// <summary>
    /// Sets the value of an HTML element's attribute named 'attributeName' to the specified value.
    /// </summary>
    public static bool SetAttribute(this ElementReference? elementRef, string attributeName, string value) =>
      elementRef is not null && UJS.Invoke<bool>("Element_SetAttribute", elementRef, attributeName, value);

    /// <summary>
    /// Removes an HTML element's attribute named 'attributeName'.
    /// </summary>
    public static bool RemoveAttribute(this ElementReference? elementRef, string attributeName) =>
      elementRef is not null && UJS.Invoke<bool>("Element_RemoveAttribute", elementRef, attributeName);

    /// <summary>
    /// Returns the value of an HTML element's CSS style as specified with the 'propertyName' parameter.
    /// </summary>
    public static string? GetStyleProperty(this ElementReference? elementRef, string propertyName) =>
      elementRef is not null ? UJS.Invoke<string?>("Element_GetStyleProperty", elementRef, propertyName) : null;

    /// <summary>
    /// Sets the value of an HTML element's CSS style as specified in the 'propertyName' parameter to the provided value.
    /// </summary>
    public static bool SetStyleProperty(this ElementReference? elementRef, string propertyName, string value) =>
      elementRef is not null && UJS.Invoke<bool>("Element_SetStyleProperty", elementRef, propertyName, value);

    /// <summary>
    /// Removes the value of an HTML element's CSS style as specified in the 'propertyName' parameter.
    /// </summary>
    public static bool RemoveStyleProperty(this ElementReference? elementRef, string propertyName) =>
      elementRef is not null && UJS.Invoke<bool>("Element_RemoveStyleProperty", elementRef, propertyName);

    /// <summary>
    /// Determines whether the HTML element contains the focus.
    /// </summary>
    public static bool ContainsFocus(this ElementReference? elementRef) =>
      elementRef is not null && UJS.Invoke<bool>("Element_ContainsFocus", elementRef);

    /// <summary>
    /// Determines whether the HTML element has the focus.
    /// </summary>
    public static bool IsFocused(this ElementReference? elementRef) =>
      elementRef is not null && UJS.Invoke<bool>("Element_IsFocused", elementRef);

    /// <summary>
    /// Invokes the HTML element's click method.
    /// </summary>
    public static bool Click(this ElementReference? elementRef) =>
      elementRef is not null && UJS.Invoke<bool>("Element_Click", elementRef);

    /// <summary>
    /// Invokes the HTML element's click method asynchronously at then end of the current Browser event dispatch.
    /// </summary>
    public static bool DeferredClick(this ElementReference? elementRef) => elementRef.DeferredClick(milliseconds: 0);

    /// <summary>
    /// Invokes the HTML element's click method asynchronously after the specified time delay.
    /// </summary>
    public static bool DeferredClick(this ElementReference? elementRef, int milliseconds) =>
      elementRef is not null && UJS.Invoke<bool>("Element_DeferredClick", elementRef, milliseconds);

    /// <summary>
    /// Sets the focus to the HTML element.
    /// </summary>
    public static bool Focus(this ElementReference? elementRef)
    {
      // A null reference returns false without calling into the page, so callers can tell that no
      // focus was requested.
      if (elementRef is null)
        return false;

      // The page function returns nothing, so true only means the call was made, not that the
      // element took the focus.
      UJS.Invoke("Element_Focus", elementRef);
      return true;
    }

    /// <summary>
    /// Invokes the HTML element's Focus method asynchronously at then end of the current Browser event dispatch.
    /// </summary>
    public static bool DeferredFocus(this ElementReference? elementRef) => elementRef.DeferredFocus(milliseconds: 0);

    /// <summary>
    /// Invokes the HTML element's Focus method asynchronously after the specified time delay.
    /// </summary>
    public static bool DeferredFocus(this ElementReference? elementRef, int milliseconds)
    {
      // With no element there is nothing to schedule, so the delay is ignored and false is
      // returned.
      if (elementRef is null)
        return false;

      // The focus happens later inside the page; true here only confirms that it was scheduled. A
      // delay of 0 still runs after the current browser event dispatch.
      UJS.Invoke("Element_DeferredFocus", elementRef, milliseconds);
      return true;
    }

    /// <summary>
    /// Sets the HTML element's selection range to include whole elements' text.
    /// </summary>
    public static bool Select(this ElementReference? elementRef) =>
      elementRef is not null && UJS.Invoke<bool>("Element_Select", elementRef);

    /// <summary>
    /// Invokes the HTML element's Select method asynchronously at then end of the current Browser event dispatch.
    /// </summary>
    public static bool DeferredSelect(this ElementReference? elementRef) => elementRef.DeferredSelect(milliseconds: 0);

    /// <summary>
    /// Invokes the HTML element's Select method asynchronously after the specified time delay.
    /// </summary>
    public static bool DeferredSelect(this ElementReference? elementRef, int milliseconds) =>
      elementRef is not null && UJS.Invoke<bool>("Element_DeferredSelect", elementRef, milliseconds);

    /// <summary>
    /// Sets the focus to the HTML element and sets the HTML element's selection range to include whole elements' text.
    /// </summary>
    public static bool FocusSelect(this ElementReference? elementRef)
    {
      // Null is checked here because the page function is called without a return value, unlike
      // Select, which returns the page's result.
      if (elementRef is null)
        return false;

      // Focus and selection run as one page call, so no other handler runs between them.
      UJS.Invoke("Element_FocusSelect", elementRef);
      // True only confirms that the call was made; whether the text was selected is not reported
      // back.
      return true;
    }

    /// <summary>
    /// Invokes the HTML element's FocusSelect method asynchronously at then end of the current Browser event dispatch.
    /// </summary>
    public static bool DeferredFocusSelect(this ElementReference? elementRef) => elementRef.DeferredFocusSelect(milliseconds: 0);

    /// <summary>
    /// Invokes the HTML element's FocusSelect method asynchronously after the specified time delay.
    /// </summary>
    public static bool DeferredFocusSelect(this ElementReference? elementRef, int milliseconds)
    {
      // A null reference skips scheduling entirely and returns false, matching the other deferred
      // helpers.
      if (elementRef is null)
        return false;

      // Both focus and selection run after the given delay in milliseconds; 0 waits for the end of
      // the current event dispatch.
      UJS.Invoke("Element_DeferredFocusSelect", elementRef, milliseconds);
      return true;
    }

    /// <summary>
    /// Sets all text of the container HTML element to the selection. 
    /// Determines whether the container HTML element has a 'read-only' or a 'disabled' attribute.
    /// </summary>
    public static bool SelectAll(this ElementReference? containerRef) =>
      containerRef is not null && UJS.Invoke<bool>("Element_SelectAll", containerRef);

    /// <summary>
    /// Invokes the container HTML element's SelectAll method asynchronously at then end of the current Browser event dispatch.
    /// </summary>
    public static bool DeferredSelectAll(this ElementReference? containerRef) => containerRef.DeferredSelectAll(milliseconds: 0);

    /// <summary>
    /// Invokes the container HTML element's SelectAll method asynchronously after the specified time delay.
    /// </summary>
    public static bool DeferredSelectAll(this ElementReference? containerRef, int milliseconds)
    {
      // Null returns false here, while the immediate SelectAll also returns false when the page
      // function reports failure.
      if (containerRef is null)
        return false;

      // The deferred form cannot report the page's result, so a scheduled call always returns
      // true.
      UJS.Invoke("Element_DeferredSelectAll", containerRef, milliseconds);
      return true;
    }

    /// <summary>
    /// Scrolls the browser window until the HTML element is visible.
    /// </summary>
    public static bool ScrollIntoView(this ElementReference? elementRef)
    {
      // With a null reference there is no element to scroll to, so nothing is sent to the page.
      if (elementRef is null)
        return false;

      // The page function returns nothing; true confirms that the call was made, not how far the
      // window scrolled.
      UJS.Invoke("Element_ScrollIntoView", elementRef);
      return true;
    }

    /// <summary>
    /// Scrolls the browser window until the HTML element is visible, asynchronously at then end of the current Browser event dispatch.
    /// </summary>
    public static bool DeferredScrollIntoView(this ElementReference? elementRef) => elementRef.DeferredScrollIntoView(milliseconds: 0);

    /// <summary>
    /// Scrolls the browser window until the HTML element is visible, asynchronously after the specified time delay.
    /// </summary>
    public static bool DeferredScrollIntoView(this ElementReference? elementRef, int milliseconds)
    {
      // A null reference returns false before the delay is used, so no timer is set in the page.
      if (elementRef is null)
        return false;

      // Scrolling takes place after the delay, so the element may have changed or left the page by
      // then.
      UJS.Invoke("Element_DeferredScrollIntoView", elementRef, milliseconds);
      return true;
    }

  } // UHtmlElement
} // namespace
