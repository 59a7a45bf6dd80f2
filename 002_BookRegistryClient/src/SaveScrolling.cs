using CommonHelpers.WASM;

namespace BookRegistry.Client
{
  /// <summary>
  /// IDisposable object tracking current page scrolling. Disposing restores page scrolling
  /// if instance has not been neutralized by exception or explicitly, if application is not
  /// in cancellation state after foreground operation abandonment and if document has the focus.
  /// </summary>
  [HSyncOnlyDisposable]
  class SaveScrolling : HDisposable
  {
    /// <summary>
    /// Set only by Neutralize; when true, disposal leaves the scroll position as it is.
    /// </summary>
    bool _IsNeutralized_;


    /// <summary>
    /// "true" if this instance is not disposed and has not been neutralized by exception or explicitly.
    /// </summary>
    public bool IsActiveInstance => IsValidDisposable && !_IsNeutralized_;
    /// <summary>
    /// Current page scrolling.
    /// </summary>
    public TELRENEX.USaveScrolling SavedScrolling { get; }


    /// <summary>
    /// Saves currect page scrolling value.
    /// </summary>
    public SaveScrolling()
    {
      // Captured once here; disposal scrolls back to this value, not to any later position.
      SavedScrolling = TELRENEX.UPage.GetScrolling();
      ValidateDisposable();
    }


    /// <summary>
    /// Prevents restoring of page scrolling at the moment when object is disposed.
    /// </summary>
    public void Neutralize() => _IsNeutralized_ = true;


    /// <summary>
    /// Restores page scrolling if instance has not been neutralized by exception or explicitly,
    /// if application is not in cancellation state after foreground operation abandonment and
    /// if document has the focus.
    /// </summary>
    protected override void OnDispose(bool synchronous)
    {
      // Scrolling is not restored during an escape.
      if (!_IsNeutralized_ && !TELRENEX.UCircuit.IsEscapeRequested)
        TELRENEX.UPage.ScrollTo(SavedScrolling);
    }
  }
}
