using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;

namespace LorvoZo
  {
  /// <summary>
  ///   Busy overlay: <b>Gradually released</b> <em>Flow Document</em>.
  /// </summary>
  ///
  public class
    XHGradualBusyOverlay
      : ContentControl
    {
    // Methods - events
    //

    #region OnInitialized
    /// <summary>
    ///   Called during execution of <b>XHGradualBusyOverlay.Initialize</b> method
    ///   <em>before application frameworks</em> perform their own initialization.
    /// </summary>
    /// <param name="e">Method argument <b>e.</b></param>
    ///
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    protected override void
    OnInitialized(System.EventArgs e)
      {
      base.OnInitialized(e);

      // In the designer no template is looked up and the overlay is hidden, so the design surface
      // works without the application's resources.
      if (!System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
        {
        // FindResource throws if the key cannot be resolved from this element's scope.
        ContentTemplate = (DataTemplate) FindResource(XHResourceKeys.GradualBusyOverlayDataTemplate);

        // Not focusable and no tab stop, so the overlay never takes keyboard focus away from the
        // content under it.
        this.Focusable     =
        this.IsTabStop     = false;
        }
      else
        Visibility = Visibility.Hidden;
      }
    #endregion

    //--------------------------------------------------------------------------
    // Constructors
    //
    #region Constructors
    static XHGradualBusyOverlay()
      {
      LorvoZo_Windows.Access();
      }
    #endregion

    } // class XHGradualBusyOverlay

  } // namespace LorvoZo
