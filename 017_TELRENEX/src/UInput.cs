/*
 * Keyboard-event predicates that compare KeyboardEventArgs.Key against key names. Any held Alt,
 * Ctrl, Meta or Shift key disqualifies a match.
 */
using System;
using Microsoft.AspNetCore.Components.Web;

namespace TELRENEX;

public static class UInput
{
  public static bool HasKeyModifiers(KeyboardEventArgs e)
  {
    return e.AltKey || e.CtrlKey || e.MetaKey || e.ShiftKey;
  }

  /// <summary>
  /// Matching is ordinal and case-sensitive, so a Key of "enter" fails against "Enter". A null
  /// alternativeKeyName is skipped, and a null e.Key matches no non-null name.
  /// </summary>
  public static bool IsPureKey(KeyboardEventArgs e, 
    string keyName, string alternativeKeyName = null)
  {
    if ((string.Equals(e.Key, keyName, StringComparison.Ordinal)
      || (alternativeKeyName != null && string.Equals(e.Key, alternativeKeyName, StringComparison.Ordinal))) 
      && !HasKeyModifiers(e))
      return true;

    return false;
  }

  public static bool IsPureEnterKey(KeyboardEventArgs e)
  {
    if ((e.Key == "Enter" || e.Key == "NumpadEnter")
      && !e.AltKey && !e.CtrlKey && !e.MetaKey && !e.ShiftKey)
      return true;

    return false;
  }

  public static bool IsPureEscapeKey(KeyboardEventArgs e)
  {
    if ((e.Key == "Escape" || e.Key == "Esc") 
      && !e.AltKey && !e.CtrlKey && !e.MetaKey && !e.ShiftKey)
      return true;

    return false;
  }
}
