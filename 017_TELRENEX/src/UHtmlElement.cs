/*
 * Lifts the CommonHelpers.WASM element helpers to ElementReference?, so callers can hold a
 * reference that may not exist yet. Every method tests the nullable first: an absent value yields
 * false for bool results and null for string results. Because && and ?: short-circuit, the helper
 * is then never called. When a value is present, the helper's own result is returned unchanged.
 */
using CommonHelpers.WASM;
using Microsoft.AspNetCore.Components;

namespace TELRENEX;

public static class UHtmlElement
{
  /// <summary>
  /// A false result cannot tell an absent reference from a helper that returned false. A Nullable
  /// holding a default, unset ElementReference is not null, so it still reaches the helper.
  /// </summary>
  public static bool HasId(this ElementReference? elementRef)
    => elementRef != null && elementRef.Value.HasId();

  /// <summary>
  /// A null result may come from an absent reference or from the helper's own return value; this
  /// method does not tell the two apart.
  /// </summary>
  public static string GetId(this ElementReference? elementRef)
    => elementRef == null ? null : elementRef.Value.GetId();

  public static bool IsEnabled(this ElementReference? elementRef)
    => elementRef != null && elementRef.Value.IsEnabled();

  public static bool IsDisabled(this ElementReference? elementRef)
    => elementRef != null && elementRef.Value.IsDisabled();

  public static bool HasAttribute(this ElementReference? elementRef, string attributeName)
    => elementRef != null && elementRef.Value.HasAttribute(attributeName);

  public static string GetAttribute(this ElementReference? elementRef, string attributeName)
    => elementRef == null ? null : elementRef.Value.GetAttribute(attributeName);

  /// <summary>
  /// attributeName and value are passed on without checks here. With an absent reference nothing is
  /// set and false is returned.
  /// </summary>
  public static bool SetAttribute(this ElementReference? elementRef,
    string attributeName, string value)
    => elementRef != null && elementRef.Value.SetAttribute(attributeName, value);

  public static bool RemoveAttribute(this ElementReference? elementRef, string attributeName)
    => elementRef != null && elementRef.Value.RemoveAttribute(attributeName);

  public static string GetStyleProperty(this ElementReference? elementRef, string propertyName)
    => elementRef == null ? null : elementRef.Value.GetStyleProperty(propertyName);

  public static bool SetStyleProperty(this ElementReference? elementRef, 
    string propertyName, string value)
    => elementRef != null && elementRef.Value.SetStyleProperty(propertyName, value);

  public static bool RemoveStyleProperty(this ElementReference? elementRef, string propertyName)
    => elementRef != null && elementRef.Value.RemoveStyleProperty(propertyName);

  public static bool ContainsFocus(this ElementReference? elementRef)
    => elementRef != null && elementRef.Value.ContainsFocus();

  public static bool IsFocused(this ElementReference? elementRef)
    => elementRef != null && elementRef.Value.IsFocused();

  /// <summary>
  /// Action methods such as Click and Focus report the helper's bool. The call, and any effect on
  /// the page, happens only when a value is present.
  /// </summary>
  public static bool Click(this ElementReference? elementRef)
    => elementRef != null && elementRef.Value.Click();

  /// <summary>
  /// The overloads without milliseconds leave the delay to the helper's own overload. The
  /// milliseconds value is forwarded unchanged with no range check here, so zero or negative delays
  /// reach the helper as given.
  /// </summary>
  public static bool DeferredClick(this ElementReference? elementRef)
    => elementRef != null && elementRef.Value.DeferredClick();

  public static bool DeferredClick(this ElementReference? elementRef, int milliseconds)
    => elementRef != null && elementRef.Value.DeferredClick(milliseconds);

  public static bool Focus(this ElementReference? elementRef)
    => elementRef != null && elementRef.Value.Focus();

  public static bool DeferredFocus(this ElementReference? elementRef)
    => elementRef != null && elementRef.Value.DeferredFocus();

  public static bool DeferredFocus(this ElementReference? elementRef, int milliseconds)
    => elementRef != null && elementRef.Value.DeferredFocus(milliseconds);

  public static bool Select(this ElementReference? elementRef)
    => elementRef != null && elementRef.Value.Select();

  public static bool DeferredSelect(this ElementReference? elementRef)
    => elementRef != null && elementRef.Value.DeferredSelect();

  public static bool DeferredSelect(this ElementReference? elementRef, int milliseconds)
    => elementRef != null && elementRef.Value.DeferredSelect(milliseconds);

  public static bool FocusSelect(this ElementReference? elementRef)
    => elementRef != null && elementRef.Value.FocusSelect();

  public static bool DeferredFocusSelect(this ElementReference? elementRef)
    => elementRef != null && elementRef.Value.DeferredFocusSelect();

  public static bool DeferredFocusSelect(this ElementReference? elementRef, int milliseconds)
    => elementRef != null && elementRef.Value.DeferredFocusSelect(milliseconds);

  /// <summary>
  /// The select-all methods name their argument containerRef but follow the same null rule: an
  /// absent container returns false without calling SelectAll.
  /// </summary>
  public static bool SelectAll(this ElementReference? containerRef)
    => containerRef != null && containerRef.Value.SelectAll();

  public static bool DeferredSelectAll(this ElementReference? containerRef)
    => containerRef != null && containerRef.Value.DeferredSelectAll();

  public static bool DeferredSelectAll(this ElementReference? containerRef, int milliseconds)
    => containerRef != null && containerRef.Value.DeferredSelectAll(milliseconds);

  /// <summary>
  /// The scroll methods follow the same pattern, and their deferred forms forward milliseconds
  /// untouched.
  /// </summary>
  public static bool ScrollIntoView(this ElementReference? elementRef)
    => elementRef != null && elementRef.Value.ScrollIntoView();

  public static bool DeferredScrollIntoView(this ElementReference? elementRef)
    => elementRef != null && elementRef.Value.DeferredScrollIntoView();

  public static bool DeferredScrollIntoView(this ElementReference? elementRef, int milliseconds)
    => elementRef != null && elementRef.Value.DeferredScrollIntoView(milliseconds);
}
