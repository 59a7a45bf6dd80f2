using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Threading;

namespace LorvoZo
  {
  /// <summary>
  ///   Helper utilities and properties for design-mode support.
  /// </summary>
  ///
  public static class
    XHDesignHelpers
    {
    #region UseActualStyles
    /// <summary>
    ///   Gets the value indicating whether <em>actual</em> application's styling should be applied.
    /// </summary>
    ///
    /// <remarks>
    ///   <para>
    ///     In <em>design</em> mode there should be no actual style applied,
    ///     because it can cause the controls to return non-zero actual sizes.
    ///   </para>
    /// </remarks>
    ///
    public static bool
    UseActualStyles
      {
      get
        {
        // Null-conditional access: with no Application, or no main window yet, the result is
        // false.
        var mainWindow = Application.Current?.MainWindow;
        // Actual styles need a real main window that is not in design mode.
        return mainWindow != null && !System.ComponentModel.DesignerProperties.GetIsInDesignMode(mainWindow);
        }
      }
    #endregion

    //------------------------------------------------------------------------
    // Constructors
    //
    #region Constructors
    static XHDesignHelpers()
      {
      LorvoZo_Windows.Access();
      }
    #endregion

    }
  }
