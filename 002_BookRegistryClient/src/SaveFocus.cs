using Microsoft.AspNetCore.Components;
using CommonHelpers.WASM;

namespace BookRegistry.Client
{
  /// <summary>
  /// IDisposable object tracking request of restoring saved focus. Disposing restores focus
  /// if instance has not been neutralized by exception or explicitly, if application is not
  /// in cancellation state after foreground operation abandonment and if document has the focus.
  /// </summary>
  [HSyncOnlyDisposable]
  class SaveFocus : HDisposable
  {
    /// <summary>
    /// Set only by Neutralize; when true, disposal never restores focus.
    /// </summary>
    bool _IsNeutralized_;


    /// <summary>
    /// "true" if this instance is not disposed and has not been neutralized by exception or explicitly.
    /// </summary>
    public bool IsActiveInstance => IsValidDisposable && !_IsNeutralized_;


    /// <summary>
    /// With "useful", the most prepositional input element.
    /// </summary>
    public SaveFocus(bool withSelectRestoring = false)
    {
      // Focus is captured at construction, so create the instance before the work that can move
      // focus.
      TELRENEX.UPage.SaveFocus(withSelectRestoring);
      ValidateDisposable();
    }
    /// <summary>
    /// Saves focus of the given "DOMElementReference".
    /// </summary> 
    public SaveFocus(ElementReference? elementRef, bool withSelectRestoring = false)
    {
      TELRENEX.UPage.SaveFocus(elementRef, withSelectRestoring);
      ValidateDisposable();
    }
    /// <summary>
    /// Saves "AComponent.MainElement".
    /// </summary>
    public SaveFocus(AComponent control, bool withSelectRestoring = false) : this(control.MainElement, withSelectRestoring) { }


    /// <summary>
    /// Prevents restoring of focus at the moment when object is disposed.
    /// </summary>
    public void Neutralize() => _IsNeutralized_ = true;


    /// <summary>
    /// Restores saved focus if instance has not been neutralized by exception or explicitly,
    /// if application is not in cancellation state after foreground operation abandonment and
    /// if document has the focus.
    /// </summary>
    protected override void OnDispose(bool synchronous)
    {
      // Focus is not restored during an escape, so an abandoned operation does not move focus
      // back.
      if (!_IsNeutralized_ && !TELRENEX.UCircuit.IsEscapeRequested)
        TELRENEX.UPage.RestoreFocus();
    }
  }
}
