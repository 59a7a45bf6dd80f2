using Microsoft.AspNetCore.Components;
using CommonHelpers.WASM;
using BookRegistry.Client.Shared;

namespace BookRegistry.Client
{
  /// <summary>
  /// IDisposable object tracking foreground operation. Disposing resets indication of foreground operation.
  /// </summary>
  [HSyncOnlyDisposable]
  class ForeOperation : HDisposable
  {
    /// <summary>
    /// Null means no text has been assigned yet: Text then throws, and the first SetText activates
    /// the busy state instead of only updating its text.
    /// </summary>
    string _Text_;
    bool _AllowCancellation_;
    bool _SaveFocus_;
    ElementReference? _SaveFocusElement_;
    /// <summary>
    /// Only one foreground operation can be open at a time; this is the open one, cleared on
    /// dispose.
    /// </summary>
    static ForeOperation _Current_;


    /// <summary>
    /// "true" if this instance is not disposed.
    /// </summary>
    public bool IsActiveInstance => IsValidDisposable;


    /// <summary>
    /// "true" if foreground operation has been initiated.
    /// </summary>
    public static bool IsOpen => _Current_ != null;
    /// <summary>
    /// "true" if foreground operation is currently performing.
    /// </summary>
    public static bool IsActive => TELRENEX.UBusyState.IsActive;
    /// <summary>
    /// Opaque text presentation of foreground operation. Changes made through "Set[Operation]Text"-methods
    /// are automatically applied in "IsActive == true"-state.
    /// </summary>
    public static string OperationText => TELRENEX.UBusyState.OperationText ?? "";
    /// <summary>
    /// "true" while the application is in reset state (set by "SetIsInReset").
    /// </summary>
    public static bool IsInReset { get; private set; }


    /// <summary>
    /// If "true" then resetting of exclusive circumstance ensures restoring of saved focus, otherwise -
    /// saved focus will not be restored. Has effect on ForeOperation.IsOpen = false.
    /// </summary>
    public bool SaveFocus
    {
      // Reflects the last SetSaveFocus or SetSaveFocusElement call, not whether a focus was
      // actually captured.
      get => _SaveFocus_; 
      set => SetSaveFocus(value);
    }
    /// <summary>
    /// "DOMElementReference" or "AComponent" with "MainElement" (used for "SaveFocus = true" if not null).
    /// Has effect on restoring the focus on ForeOperation.IsOpen = false.
    /// </summary>
    public ElementReference? SaveFocusElement
    {
      get => _SaveFocusElement_; 
      set => SetSaveFocusElement(value);
    }
    /// <summary>
    /// If "true" then resetting of foreground operation ensures restoring of focus element.
    /// </summary>
    public bool SetSaveFocus(bool value = true, bool withSelectRestoring = false)
    {
      // Assignment inside the condition: the flag takes the new value and the branch follows it;
      // false discards any saved focus.
      if (_SaveFocus_ = value)
        TELRENEX.UPage.SaveFocus(withSelectRestoring);
      else
        TELRENEX.UPage.ResetSavedFocus();

      return _SaveFocus_;
    }
    /// <summary>
    /// Saves "useful", the most prepositional input element. Resetting of foreground operation
    /// ensures restoring of the focus element.
    /// </summary>
    public bool SetSaveFocus(AComponent control, bool withSelectRestoring = false) => SetSaveFocusElement(control.MainElement, withSelectRestoring);
    /// <summary>
    /// For regular element reference and "AComponent.MainElement": if "DOMElementReference" is not null
    /// then resetting of foreground operation ensures restoring of focus element.
    /// </summary>
    public bool SetSaveFocusElement(ElementReference? value, bool withSelectRestoring = false)
    {
      _SaveFocusElement_ = value;
      // A null element turns SaveFocus off and clears the saved focus, so assigning null is the
      // way to cancel an element save.
      if (_SaveFocus_ = value != null)
        TELRENEX.UPage.SaveFocus(_SaveFocusElement_, withSelectRestoring);
      else
        TELRENEX.UPage.ResetSavedFocus();

      return _SaveFocus_;
    }


    /// <summary>
    /// Sets indication of foreground operation with default text or without text.
    /// </summary>
    /// <remarks>
    /// If text is null, value of operation text should be set explicitly, otherwise - "InvalidOperationException"
    /// occurs when it is referenced. If the text is not null, its setting by "SetOperationText" method without
    /// verification of accessibility of foreground operation ("ForeOperation.IsOpen").
    /// </remarks>
    public ForeOperation(bool allowCancellation = true) : this(null, allowCancellation) { }
    /// <summary>
    /// Sets indication of foreground operation with operation text.
    /// </summary>
    public ForeOperation(string operationText) : this(null, operationText) { }
    /// <summary>
    /// Sets indication of foreground operation with formatted operation text.
    /// </summary>
    public ForeOperation(string operationTextFmt, params object[] parameters) : this(null, operationTextFmt, parameters) { }
    /// <summary>
    /// Sets indication of cancellable foreground operation with operation text.
    /// </summary>
    public ForeOperation(bool allowCancellation, string operationText) : this(null, allowCancellation, operationText) { }
    /// <summary>
    /// Sets indication of cancellable foreground operation with formatted operation text.
    /// </summary>
    public ForeOperation(bool allowCancellation, string operationTextFmt, params object[] parameters) : this(null, allowCancellation, operationTextFmt, parameters) { }
    /// <summary>
    /// Operation text currently assigned to foregound operation. Use "IsOpen"/"IsActive"-properties
    /// or try-catch around "Text"-property value receiving if there is a doubt concerning presence
    /// of foreground operation in circuit.
    /// </summary>
    public static string Text => DoVerifyAccess()._Text_ ?? throw new System.InvalidOperationException($"\"Text\"-property is unavailable because it has not been assigned (\"{nameof(ForeOperation)}\").");
    /// <summary>
    /// Assigns new operation text to foreground operation ("UBusyState.Operation") without disposing
    /// of current instance.
    /// </summary>
    public static void SetText(string operationText) => SetText(true, operationText);
    /// <summary>
    /// Assigns new operation text and cancellability to foreground operation ("UBusyState.Operation")
    /// without disposing of current instance.
    /// </summary>
    public static void SetText(bool allowCancellation, string operationText)
    {
      // Throws InvalidOperationException when no foreground operation is open.
      var inst = DoVerifyAccess();
      // A busy state is activated only once; later calls just replace its text and cancellability.
      if (inst._Text_ != null)
        TELRENEX.UBusyState.SetOperationText(operationText, allowCancellation);
      else
        TELRENEX.UBusyState.Activate(operationText, allowCancellation);

      // Stored after the busy-state call so a throwing call leaves the previous text in place.
      inst._Text_ = operationText;
      inst._AllowCancellation_ = allowCancellation;
    }
    /// <summary>
    /// Assigns new formatted operation text to foreground operation ("UBusyState.Operation")
    /// without disposing of current instance.
    /// </summary>
    public static void SetText(string operationTextFmt, params object[] parameters) => SetText(true, operationTextFmt, parameters);
    /// <summary>
    /// Assigns new formatted operation text and cancellability to foreground operation ("UBusyState.Operation")
    /// without disposing of current instance.
    /// </summary>
    public static void SetText(bool allowCancellation, string operationTextFmt, params object[] parameters) => SetText(allowCancellation, HString.FormatAsText(operationTextFmt, parameters));


    /// <summary>
    /// Triggers "OpAbandoned" state in preparation for reset foreground operation indication.
    /// </summary>
    public static void NotifyOpAbandoned(bool resetBusyState = true)
    {
      // Throws when no foreground operation is open, before the busy state is touched.
      VerifyAccess();
      TELRENEX.UBusyState.NotifyOpAbandoned(resetBusyState);
    }
    /// <summary>
    /// Performs tandem of "UBusyState.Deactivate" and "PageStateHasChanged"-commands.
    /// </summary>
    public static bool Deactivate()
    {
      VerifyAccess();
      // The page is re-rendered right after so the indicator disappears at once; the result of
      // Deactivate is passed through.
      bool result = TELRENEX.UBusyState.Deactivate();
      TELRENEX.UApplication.PageStateHasChanged();
      return result;
    }
    /// <summary>
    /// Puts application out of foreground operation and returns "true" if occurs
    /// pre-cancellation or cancellation caused by it during awaiting of caller.
    /// </summary>
    public static bool WasAbandoned_Notify_Deactivate()
    {
      // Throws when no foreground operation is open.
      VerifyAccess();
      // Read before notifying or deactivating, so the returned value describes the state before
      // this call changed anything.
      var result = TELRENEX.UCircuit.WasXOpAbandonedOrCancelled;
      // While in reset the abandoned notification is skipped and the busy state is simply
      // deactivated.
      if (result && !IsInReset)
        NotifyOpAbandoned();
      else
        Deactivate();

      return result;
    }
    /// <summary>
    /// If "simpleResult.HasError == true" then assigns to application error message received from service invocation.
    /// Puts application out of foreground operation and returns "true" if occurs
    /// pre-cancellation or cancellation during awaiting of caller.
    /// </summary>
    public static bool WasAbandoned_Notify_Deactivate(SimpleSIR simpleResult)
    {
      // The failure message is set before leaving the foreground state, so it exists when the page
      // re-renders.
      if (simpleResult.HasError)
        SetOperationFailure(simpleResult);
      return WasAbandoned_Notify_Deactivate();
    }


    /// <summary>
    /// Assigns to application generic foreground operation failure message.
    /// </summary>
    public static string SetOperationFailure() => TELRENEX.UBrivomex.SetOperationFailure();
    /// <summary>
    /// Assigns to application custom foreground operation failure message.
    /// Message value can be reset explicitly ("ResetOperationFailure") or will be reset automatically
    /// when operation failure monitoring handler (xxx.razor code) calls "UBrivomex.CheckOperationFailure".
    /// </summary>
    public static string SetOperationFailure(string errorMessage) => IsInReset ? "Operation has failed." : TELRENEX.UBrivomex.SetOperationFailure(errorMessage);
    /// <summary>
    /// Assigns to application foreground operation failure message depended on service invocation result.
    /// Message value can be reset explicitly ("ResetOperationFailure") or will be reset automatically
    /// when operation failure monitoring handler (xxx.razor code) calls "UBrivomex.CheckOperationFailure".
    /// </summary>
    public static string SetOperationFailure(SimpleSIR simpleResult) => SetOperationFailure(simpleResult.ErrorMessage);
    /// <summary>
    /// Resets application custom foreground operation failure value and returns "null" constantly.
    /// </summary>
    [HReturnsNull]
    public static string ResetOperationFailure() => TELRENEX.UBrivomex.ResetOperationFailure();


    /// <summary>
    /// Assigns to application foreground operation failure message with "Unexpected ..." value.
    /// </summary>
    public static string SetOpFailure_UnexpectedResponse() => SetOpFailure_UnexpectedResponse(null);
    /// <summary>
    /// Assigns to application foreground operation failure message with "Unexpected ..." value
    /// with attached optional additional message.
    /// </summary>
    public static string SetOpFailure_UnexpectedResponse(string additionalMessage = null) => SetOperationFailure(MessageBox.UnexpectedDataOrResult_Msg(additionalMessage));


    /// <summary>
    /// Cancels restoring of saved focus when foreground operation is closed.
    /// </summary>
    public static void CancelRestoreFocus() => DoVerifyAccess().SaveFocus = false;
    /// <summary>
    /// Sets value of "ForeOperation.IsInReset".
    /// </summary>
    public static void SetIsInReset(bool value = true) => IsInReset = value;


    /// <summary>
    /// Verifies accessibility for "set" and "Reset"-actions with "BusyState".
    /// </summary>
    public static void VerifyAccess() => DoVerifyAccess();


    /// <summary>
    /// Resets foreground operation indication if instance has not been disposed before
    /// and resets indication of foreground operation.
    /// </summary>
    protected override void OnDispose(bool synchronous)
    {
      // Runs on every dispose, whether or not text was ever set.
      TELRENEX.UBusyState.Deactivate();
      TELRENEX.UApplication.PageStateHasChanged();
      // Focus is not restored during an escape, which would otherwise move focus on a page being
      // abandoned.
      if (SaveFocus && !TELRENEX.UCircuit.IsEscapeRequested)
        TELRENEX.UPage.RestoreFocus();
      // Cleared last so a new ForeOperation can open only after this one has fully closed.
      _Current_ = null;
    }


    /// <summary>
    /// Accepts value of "AllowCancellation" property.
    /// </summary>
    ForeOperation(SaveFocusParams focus, bool allowCancellation = true)
    {
      // Throws before any state changes, so a rejected nested operation leaves the open one
      // untouched.
      VerifyNotOpen();
      ApplySaveFocusParameters(focus);
      _AllowCancellation_ = allowCancellation;
      // This constructor never activates the busy state; it stays inactive until SetText is
      // called.
      ValidateDisposable();
      // Set last, so a constructor that throws earlier never becomes the current operation.
      _Current_ = this;
    }
    /// <summary>
    /// Sets operation text and cancellability.
    /// </summary>
    ForeOperation(SaveFocusParams focus, string operationText) : this(focus, true, operationText) { }
    /// <summary>
    /// Sets operation text.
    /// </summary>
    ForeOperation(SaveFocusParams focus, string operationTextFmt, params object[] parameters) : this(focus, true, operationTextFmt, parameters) { }
    /// <summary>
    /// Sets operation text and cancellability.
    /// </summary>
    ForeOperation(SaveFocusParams focus, bool allowCancellation, string operationText)
    {
      VerifyNotOpen();
      ApplySaveFocusParameters(focus);
      // Unlike the text-less constructor, the busy state is activated immediately, even when
      // operationText is null.
      TELRENEX.UBusyState.Activate(_Text_ = operationText, _AllowCancellation_ = allowCancellation);
      ValidateDisposable();
      _Current_ = this;
    }
    /// <summary>
    /// Sets formatted operation text.
    /// </summary>
    ForeOperation(SaveFocusParams focus, bool allowCancellation, string operationTextFmt, params object[] parameters) : this(focus, allowCancellation, HString.FormatAsText(operationTextFmt, parameters)) { }

    /// <summary>
    /// Null parameters or SaveFocus == false leave focus alone; an element takes priority over a
    /// plain focus save.
    /// </summary>
    void ApplySaveFocusParameters(SaveFocusParams focus)
    {
      if (focus != null && focus.SaveFocus)
      {
        if (focus.Element != null)
          SaveFocusElement = focus.Element;
        else
          SaveFocus = true;
      }
    }
    void VerifyNotOpen()
    {
      if (IsOpen)
        throw new System.InvalidOperationException($"Attempt to open foreground operation when it is allready open (\"{nameof(ForeOperation)}\").");
    }
    /// <summary>
    /// Returns the open instance or throws InvalidOperationException; the static accessors here
    /// rely on it as their "is open" check.
    /// </summary>
    static ForeOperation DoVerifyAccess()
    {
      var inst = _Current_;
      if (inst == null)
        throw new System.InvalidOperationException($"Attempt to access foreground operation when it is not open (\"{nameof(ForeOperation)}\").");
      return inst;
    }


    /// <summary>
    /// Factory overloads that also save focus, taken from the page or from the given element or
    /// component.
    /// </summary>
    public static ForeOperation WithSaveFocus(bool allowCancellation = true) => new ForeOperation(new SaveFocusParams(true), allowCancellation);
    public static ForeOperation WithSaveFocus(string operationText) => new ForeOperation(new SaveFocusParams(true), operationText);
    public static ForeOperation WithSaveFocus(string operationTextFmt, params object[] parameters) => new ForeOperation(new SaveFocusParams(true), operationTextFmt, parameters);
    public static ForeOperation WithSaveFocus(bool allowCancellation, string operationText) => new ForeOperation(new SaveFocusParams(true), allowCancellation, operationText);
    public static ForeOperation WithSaveFocus(bool allowCancellation, string operationTextFmt, params object[] parameters) => new ForeOperation(new SaveFocusParams(true), allowCancellation, operationTextFmt, parameters);
    /// <summary>
    /// A null element gives SaveFocusParams with SaveFocus == false, so no focus is saved.
    /// </summary>
    public static ForeOperation WithSaveFocus(ElementReference? elementRef) => new ForeOperation(new SaveFocusParams(elementRef), true);
    public static ForeOperation WithSaveFocus(ElementReference? elementRef, bool allowCancellation = true) => new ForeOperation(new SaveFocusParams(elementRef), allowCancellation);
    public static ForeOperation WithSaveFocus(ElementReference? elementRef, string operationText) => new ForeOperation(new SaveFocusParams(elementRef), operationText);
    public static ForeOperation WithSaveFocus(ElementReference? elementRef, string operationTextFmt, params object[] parameters) => new ForeOperation(new SaveFocusParams(elementRef), operationTextFmt, parameters);
    public static ForeOperation WithSaveFocus(ElementReference? elementRef, bool allowCancellation, string operationText) => new ForeOperation(new SaveFocusParams(elementRef), allowCancellation, operationText);
    public static ForeOperation WithSaveFocus(ElementReference? elementRef, bool allowCancellation, string operationTextFmt, params object[] parameters) => new ForeOperation(new SaveFocusParams(elementRef), allowCancellation, operationTextFmt, parameters);
    public static ForeOperation WithSaveFocus(AComponent control, bool allowCancellation = true) => WithSaveFocus(control.MainElement, allowCancellation);
    public static ForeOperation WithSaveFocus(AComponent control, string operationText) => WithSaveFocus(control.MainElement, operationText);
    public static ForeOperation WithSaveFocus(AComponent control, string operationTextFmt, params object[] parameters) => WithSaveFocus(control.MainElement, operationTextFmt, parameters);
    public static ForeOperation WithSaveFocus(AComponent control, bool allowCancellation, string operationText) => WithSaveFocus(control.MainElement, allowCancellation, operationText);
    public static ForeOperation WithSaveFocus(AComponent control, bool allowCancellation, string operationTextFmt, params object[] parameters) => WithSaveFocus(control.MainElement, allowCancellation, operationTextFmt, parameters);


    /// <summary>
    /// Carries the focus request into the private constructors, which run before _Current_ is set.
    /// </summary>
    class SaveFocusParams
    {
      public bool SaveFocus { get; }
      public ElementReference? Element { get; }
      public SaveFocusParams(bool saveFocus) => SaveFocus = saveFocus;
      public SaveFocusParams(ElementReference? element)
      {
        // SaveFocus is true exactly when an element was given.
        SaveFocus = (Element = element) != null;
      }
    }
  }
}
