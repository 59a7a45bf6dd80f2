using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;

namespace LorvoZo
  {
  /// <summary>
  ///   Busy overlay: 3-state flow document.
  /// </summary>
  ///
  public class
    XHBusyOverlay
      : ContentControl
    {
    //----------------------------------------------------------------------------
    // Properties - declaration: dependency
    //
    #region IsMovable
    // IsMovable: public dependency property

    /// <summary>
    ///   Identifies the <b>IsMovableProperty</b> dependency property.
    /// </summary>
    ///
    [SuppressMessage("Microsoft.MSDN", "PossibleBadlyFormedClrPropertyStaticField")]
    [DefaultValue(true)]
    public static readonly
      DependencyProperty    IsMovableProperty;
    /// <summary>
    /// This must agree with the DefaultValue attributes and is the default registered in the
    /// metadata.
    /// </summary>
    private const bool      _IsMovableDefault_ = true;
    #endregion

    //----------------------------------------------------------------------------
    // Properties - definition: IsMovable
    //
    #region Accessors
    /// <summary>
    ///   Gets or sets a value specifying whether the item is movable (assignable).
    /// </summary>
    ///
    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [DefaultValue(true)]
    public bool
    IsMovable
      {
      get
        {
        return GetIsMovable(this);
        }
      set
        {
        SetIsMovable(this, value);
        }
      } // IsMovable

    /// <summary>
    ///   Returns the value indicating whether the item is movable.
    /// </summary>
    ///
    public static bool
    GetIsMovable(XHBusyOverlay element)
      {
      return (bool) element.GetValue(IsMovableProperty);
      } // GetIsMovable

    /// <summary>
    ///   Sets a value specifying whether the item is movable (assignable).
    /// </summary>
    ///
    public static void
    SetIsMovable(XHBusyOverlay element, bool value)
      {
      element.SetValue(IsMovableProperty, value);
      } // SetIsMovable
    #endregion

    //----------------------------------------------------------------------------
    // Methods - events
    //
    #region OnInitialized
    /// <summary>
    ///   Called during execution of <b>XHBusyOverlay.Initialize</b> method
    ///   <em>before application frameworks</em> perform their own initialization.
    /// </summary>
    /// <param name="e">Method argument <b>e.</b></param>
    ///
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    protected override void
    OnInitialized(System.EventArgs e)
      {
      base.OnInitialized(e);

      if (!System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
        {
        // The template is picked once at start and again on every busy-state change and IsMovable
        // change.
        UpdateContentTemplate();

        this.Focusable     =
        this.IsTabStop     = false;

        // The static event keeps a reference to this overlay while subscribed, so the handler is
        // added while loaded and removed when unloaded.
        Loaded += delegate
          {
          XHApplication.BusyStateChangedHandler -= UpdateContentTemplate;
          XHApplication.BusyStateChangedHandler += UpdateContentTemplate;
          UpdateContentTemplate();
          };
        Unloaded += delegate { XHApplication.BusyStateChangedHandler -= UpdateContentTemplate; };
        }
      else
        Visibility = Visibility.Hidden;
      } // OnInitialized
    #endregion

    //----------------------------------------------------------------------------
    // Methods - local
    //
    #region UpdateContentTemplate
    private void
    UpdateContentTemplate()
      {
      UpdateContentTemplate(false);
      }

    private void
    UpdateContentTemplate(bool instantAppearance)
      {
      // Four templates come from two switches. The movable variant applies only while waiting is
      // not suspended. instantAppearance picks the instant variant of either one. For example,
      // IsMovable true with waiting suspended gives BusyOverlayDataTemplate.
      if (!System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
        ContentTemplate =
          (DataTemplate)
            FindResource(IsMovable && !XHAppWaiting.IsSuspended
              ? instantAppearance
                ? XHResourceKeys.BusyOverlayInstantMovableDataTemplate
                : XHResourceKeys.BusyOverlayMovableDataTemplate
              : instantAppearance
                ? XHResourceKeys.BusyOverlayInstantDataTemplate
                : XHResourceKeys.BusyOverlayDataTemplate);
      }
    #endregion

    //----------------------------------------------------------------------------
    // Constructors
    //
    #region Constructors
    /// <summary>
    ///   Constructs the object.
    /// </summary>
    ///
    static XHBusyOverlay()
      {
      LorvoZo_Windows.Access();

      // register the dependency properties
      //
      IsMovableProperty =
          DependencyProperty.Register(
              "IsMovable",
              typeof(bool),
              typeof(XHBusyOverlay),
              new FrameworkPropertyMetadata(_IsMovableDefault_, OnIsMovableChanged));
      } // XHBusyOverlay static constructor

    /// <summary>
    /// The property callback can run before OnInitialized. UpdateContentTemplate checks design mode
    /// itself for that reason.
    /// </summary>
    private static void
    OnIsMovableChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
      {
      ((XHBusyOverlay) d).UpdateContentTemplate();
      }
    #endregion

    } // class XHBusyOverlay

  //----------------------------------------------------------------------------

  /// <summary>
  ///   Busy overlay: Another 3-state flow document.
  /// </summary>
  ///
  public class
    XHLittleBusyOverlay
      : ContentControl
    {
    // Methods - events
    //

    #region OnInitialized
    /// <summary>
    ///   Called during execution of <b>XHLittleBusyOverlay.Initialize</b> method
    ///   <em>before application frameworks</em> perform their own initialization.
    /// </summary>
    /// <param name="e">Method argument <b>e.</b></param>
    ///
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    protected override void
    OnInitialized(System.EventArgs e)
      {
      base.OnInitialized(e);

      if (!System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
        {
        // In the designer no template is looked up and the overlay is hidden.
        ContentTemplate = (DataTemplate) FindResource(XHResourceKeys.LittleBusyOverlayDataTemplate);

        // Not focusable and no tab stop, so the overlay does not take keyboard focus.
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
    static XHLittleBusyOverlay()
      {
      LorvoZo_Windows.Access();
      }
    #endregion

    } // class XHLittleBusyOverlay

  } // namespace LorvoZo
