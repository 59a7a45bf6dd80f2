using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;

namespace LorvoZo
  {
  /// <summary>
  ///   Busy overlay: <b>Simple</b> - just a single string.
  /// </summary>
  ///
  public class
    XHSimpleBusyOverlay
      : ContentControl
    {
    // Methods - events
    //

    #region OnInitialized
    /// <summary>
    ///   Called during execution of <b>XHSimpleBusyOverlay.Initialize</b> method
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
        ContentTemplate = (DataTemplate) FindResource(XHResourceKeys.SimpleBusyOverlayDataTemplate);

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
    static XHSimpleBusyOverlay()
      {
      LorvoZo_Windows.Access();
      }
    #endregion

    } // class XHSimpleBusyOverlay

  } // namespace LorvoZo
