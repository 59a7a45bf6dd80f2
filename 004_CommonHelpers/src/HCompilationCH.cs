namespace CommonHelpers
{
  /// <summary>
  /// Contains constants and properties representing current compilation options relevant for
  /// this library.
  /// </summary>
  public static class HCompilationCH
  {
    /// <summary>
    /// Whether expression
    /// <code>IsWin32 == !IsWASM</code>
    /// is <linkto anchor="HCompilationCH.Win32Flag"><term><see langword="true"/></term></linkto>.
    /// </summary>
    public const bool Win32Flag = true;

    /// <summary>
    /// Whether expression
    /// <code>IsWASM == !IsWin32</code>
    /// is <linkto anchor="HCompilationCH.WasmFlag"><term><see langword="true"/></term></linkto>.
    /// </summary>
    public const bool WasmFlag = !Win32Flag;

    /// <summary>
    /// Unlike WasmFlag, this flag is set separately and is not derived from Win32Flag.
    /// </summary>
    public const bool DotNetLegacyFlag = true;

    /// <summary>
    /// Equals <see cref="Win32Flag"/>. Provided here for convenience.
    /// </summary>
    public static bool IsWin32 { get { return Win32Flag; } }

    /// <summary>
    /// Equals <see cref="WasmFlag"/>. Provided here for convenience.
    /// </summary>
    public static bool IsWASM { get { return WasmFlag; } }

    /// <summary>
    /// A property returning a const can let callers branch on the build target without warnings
    /// about unreachable code.
    /// </summary>
    public static bool IsDotNetLegacy { get { return DotNetLegacyFlag; } }
  }
}
