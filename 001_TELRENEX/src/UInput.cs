using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;

//
// TELRENEX.UInput is a static utility class that provides keyboard input methods.
//

#pragma warning disable SA1009 // Closing parenthesis must not be preceded by a space
#pragma warning disable SA1210 // Using directives must be ordered alphabetically by namespace

namespace TELRENEX
{
  /// <summary>
  /// Class UInput is a static utlity class with keyboard input methods.
  /// </summary>
  public static class UInput
  {
    /// <summary>
    /// Determines whether a keyboard event has keyboard modifiers.
    /// </summary>
    public static bool HasKeyModifiers(this KeyboardEventArgs e) => e.CtrlKey || e.AltKey || e.ShiftKey;

    /// <summary>
    /// Determines whether a keyboard event has no keyboard modifiers and the key value equals 'keyName'.
    /// </summary>
    public static bool IsPureKey(this KeyboardEventArgs e, string keyName, string? alternativeKeyName = null) =>
      (e.Key == keyName || (alternativeKeyName is not null && e.Key == alternativeKeyName)) && !HasKeyModifiers(e);

    /// <summary>
    /// Determines whether a keyboard event has no keyboard modifiers and the key value equals 'Enter'.
    /// </summary>
    public static bool IsPureEnterKey(this KeyboardEventArgs e) => IsPureKey(e, "Enter");

    /// <summary>
    /// Determines whether a keyboard event has no keyboard modifiers and the key value equals 'Escape' or 'Esc'.
    /// </summary>
    public static bool IsPureEscapeKey(this KeyboardEventArgs e) => IsPureKey(e, "Escape", "Esc");

  } // UInput
} // namespace
