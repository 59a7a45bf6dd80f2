/*
 * Carries output settings: a foreground colour (Gray by default) and delegates for write,
 * write-line and clear. The delegates and the internal marker sit in volatile fields. Duplicate
 * makes a shallow MemberwiseClone, so the copy shares the same delegate instances and marker. The
 * internal constructor attaches a marker on top of the defaults set by the public one.
 */
using System;

namespace CommonHelpers
{
[HVolatileAccess]
public sealed class HProxyConsoleSettings
{
  public HProxyConsoleSettings()
  {
    ForegroundColor = DefaultForegroundColor;
  }

  static HProxyConsoleSettings()
  {
    CommonHelpers_Console.Access();
  }

  /// <summary>
  /// Copied into ForegroundColor by the public constructor, which the internal one chains to as
  /// well.
  /// </summary>
  public const ConsoleColor DefaultForegroundColor = ConsoleColor.Gray;

  public ConsoleColor ForegroundColor { get; set; }

  public Action<ConsoleColor, string> WriteCallback
  {
    get { return _WriteCallback_; }
    set { _WriteCallback_ = value; }
  }

  public Action<ConsoleColor, string> WriteLineCallback
  {
    get { return _WriteLineCallback_; }
    set { _WriteLineCallback_ = value; }
  }

  public Action ClearCallback
  {
    get { return _ClearCallback_; }
    set { _ClearCallback_ = value; }
  }

  public HProxyConsoleSettings Duplicate()
  {
    // The copy is shallow: the delegates and marker are shared references, while the colour is
    // copied by value.
    return (HProxyConsoleSettings)MemberwiseClone();
  }

  internal object Marker { get { return _Marker_; } }

  /// <summary>
  /// Chains to the public constructor first, so a marked instance also starts with
  /// DefaultForegroundColor.
  /// </summary>
  internal HProxyConsoleSettings( object marker ): this()
  {
    _Marker_ = marker;
  }

  private volatile object _Marker_;
  private volatile Action<ConsoleColor, string> _WriteCallback_;
  private volatile Action<ConsoleColor, string> _WriteLineCallback_;
  private volatile Action _ClearCallback_;
}
}
