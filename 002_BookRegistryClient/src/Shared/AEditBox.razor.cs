/*
 * Wraps a single-line text or password input whose value lives in the browser and is read and
 * written through JS interop, with an error frame around it and an optional reset link beside it.
 * Each read pulls the DOM value into the cached _Text_ field, which the render uses as the input's
 * value. Typing, committed changes, Ctrl+Delete and the reset link all go through SetText or
 * HandleInputChanged. These raise ON_SetText and run InputValidationCallback, whose result becomes
 * the error frame's message. Each event is raised through both its Action parameter and its
 * EventCallback parameter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using CommonHelpers.WASM;
using TELRENEX;







namespace BookRegistry.Client.Shared
  {
  public partial class AEditBox: AComponent
    {


    /// <summary>
    /// Captured by the render, so it is null until the first render, and members that go through
    /// ErrorFrameNN cannot be used before then.
    /// </summary>
    protected AErrorFrame ErrorFrame = null;
    /// <summary>
    /// Stays null while ResetPresence is None, because the reset cell is not rendered then.
    /// </summary>
    protected AResetControl ResetControl = null;




    /// <summary>
    /// These static defaults are copied into the matching *_0 parameters when an instance is
    /// constructed, so changing them affects only editors created afterwards.
    /// </summary>
    public static string DefaultContainerStyle = "display: inline";
    public static string DefaultInputClasses;
    public static string DefaultInputStyle;
    public static ElementPresence DefaultResetPresence = ElementPresence.None;


    /// <summary>
    /// Set by the render's element capture and passed unchanged to every JS helper.
    /// </summary>
    public ElementReference? InputElement { get; protected set; } = null;
    public static string ResetHRefValue => "#reset-text";
    public static string ResetHRefTitle => "Clear input field";




    [Parameter] public string ContainerId { get; set; } = null;
    [Parameter] public string ContainerClasses { get; set; } = null;
    /// <summary>
    /// Each *_0 parameter holds a base value that the render joins with the plain parameter. For
    /// example, ContainerStyle_0 "display: inline" and ContainerStyle "color: red" give "display:
    /// inline; color: red". Setting the *_0 parameter replaces the default instead of adding to it.
    /// </summary>
    [Parameter] public string ContainerStyle_0  { get; set; } = DefaultContainerStyle;
    [Parameter] public string ContainerStyle  { get; set; } = null;
    [Parameter] public bool IsPasswordEditor  { get; set; } = false;



    [Parameter] public string InputId { get; set; } = null;
    [Parameter] public string InputClasses_0 { get; set; } = DefaultInputClasses;
    [Parameter] public string InputClasses { get; set; } = null;
    [Parameter] public string InputStyle_0 { get; set; } = DefaultInputStyle;
    [Parameter] public string InputStyle { get; set; } = null;



    [Parameter] public string ResetHRefId { get; set; } =  null;
    [Parameter] public string ResetHRefClasses { get; set; } = null;
    [Parameter] public string ResetHRefStyle { get; set; } = null;
    [Parameter] public string Title { get; set; } =  null;



    [Parameter] public string AccessKey { get; set; } =  null;
    [Parameter] public int? TabIndex { get; set; } =  null;



    [Parameter] public string InitialText { get; set; } =  null;
    [Parameter] public string Placeholder { get; set; } =  null;



    /// <summary>
    /// Each event has a synchronous Action form and an EventCallback form; both are raised, the
    /// Action first.
    /// </summary>
    [Parameter] public Action ON_SetText { get; set; } =  null;
    [Parameter] public Action ON_Input { get; set; } =  null;
    [Parameter] public Action ON_ChangeExit { get; set; } =  null;
    [Parameter] public Action<KeyboardEventArgs> ON_KeyDown { get; set; } =  null;
    [Parameter] public Action<MouseEventArgs> ON_MouseDown { get; set; } =  null;
    [Parameter] public Action<MouseEventArgs> ON_MouseUp { get; set; } =  null;
    [Parameter] public Action ON_Focus { get; set; } =  null;
    [Parameter] public Action ON_Blur { get; set; } =  null;
    [Parameter] public EventCallback ON_SetText_A { get; set; } =  default;
    [Parameter] public EventCallback ON_Input_A { get; set; } =  default;
    [Parameter] public EventCallback ON_ChangeExit_A { get; set; } =  default;
    [Parameter] public EventCallback<KeyboardEventArgs> ON_KeyDown_A { get; set; } =  default;
    [Parameter] public EventCallback<MouseEventArgs> ON_MouseDown_A { get; set; } =  default;
    [Parameter] public EventCallback<MouseEventArgs> ON_MouseUp_A { get; set; } =  default;
    [Parameter] public EventCallback ON_Focus_A { get; set; } =  default;
    [Parameter] public EventCallback ON_Blur_A { get; set; } =  default;



    [Parameter] public bool Enabled  { get; set; } = true;
    [Parameter] public ElementPresence ResetPresence  { get; set; } = DefaultResetPresence;



    /// <summary>
    /// Gets the trimmed text and returns an error message, or null when the text is acceptable;
    /// while unset, every validation clears the error.
    /// </summary>
    [Parameter] public InputValidationCallback_Text InputValidationCallback  { get; set; } =  null;
    [Parameter] public string InitialErrorMessage  { get; set; } =  null;



    [Parameter(CaptureUnmatchedValues = true)] public Dictionary<string, object> Attributes { get; set; }



    public AResetControl OuterResetControl { get; set; } = null;












    /// <summary>
    /// Last text read from or written to the input, stored untrimmed when read from the DOM.
    /// </summary>
    private string _Text_ = null;


    /// <summary>
    /// Each read fetches the live DOM value and caches it, then trims the end unless this is a
    /// password editor: "abc  " is cached as is and returned as "abc".
    /// </summary>
    public string Text
      {
      get {
          _Text_ = GetText();
          return IsPasswordEditor? _Text_: _Text_.TrimEnd();
          }
      set => SetText(text: value);
      }
    /// <summary>
    /// A null interop result becomes "", so callers can trim and compare without null checks.
    /// </summary>
    private string GetText()
      => JS.Invoke<string>("AEditBox_GetText", InputElement) ?? "";
    /// <summary>
    /// Maps null to "" and trims the end except for passwords, then updates the cache and the DOM
    /// together so the next render writes the same value.
    /// </summary>
    private void DoSetText(string value)
      {
      if(value != null && !IsPasswordEditor)
        value = value.TrimEnd();
      JS.Invoke("AEditBox_SetText", InputElement,
                                    _Text_ = value ?? ""
                                                        );
      }

    /// <summary>
    /// Re-reads the DOM, so whitespace-only input counts as empty unless this is a password editor.
    /// </summary>
    public bool HasText => Text != "";



    /// <summary>
    /// Both go through ErrorFrameNN and so throw InvalidOperationException until the error frame
    /// has been captured.
    /// </summary>
    public string ErrorMessage { get => ErrorFrameNN.Message; set => ErrorFrameNN.Message = value; }
    public bool HasError => ErrorFrameNN.HasError;

    /// <summary>
    /// Validation runs only when the DOM value actually changed. For example, setting "abc " over
    /// "abc" writes "abc" and skips validation. ON_SetText is raised in every case, and the result
    /// says whether the field now holds text.
    /// </summary>
    public bool SetText(string text, bool validateInputOnChange = true)
      {
      var previousText = GetText();
      DoSetText(text);
      if(validateInputOnChange && previousText != GetText())
        ValidateInput();
      OnSetText_Invoke();
      return HasText;
      }
    public void Clear(bool validateInputOnChange = true)
      => SetText("", validateInputOnChange);

    public void SetError(string message) => ErrorFrameNN.SetError(message);
    public void ResetError() => ErrorFrameNN.ResetError();

    /// <summary>
    /// The callback's result is stored even when it is null, which clears an earlier error; returns
    /// true when valid.
    /// </summary>
    public bool ValidateInput()
      {
      var errorMessage = InputValidationCallback?.Invoke(Text);
      ErrorMessage = errorMessage;
      return errorMessage == null;
      }


    /// <summary>
    /// A disabled editor returns false without touching the DOM; Select does not check Enabled.
    /// </summary>
    public bool Focus() => Enabled && UHtmlElement.Focus(InputElement);
    public bool DeferredFocus() => Enabled && UHtmlElement.DeferredFocus(InputElement);
    public bool DeferredFocus(int milliseconds) => Enabled && UHtmlElement.DeferredFocus(InputElement, milliseconds);

    public bool Select() => UHtmlElement.Select(InputElement);











    protected string TextValue => _Text_;
    protected string InputElement_EDClass => Enabled? "a_editbox_EnabledINPUT": "a_editbox_DisabledINPUT";
    /// <summary>
    /// For PlaceOnly the link keeps its space but is hidden: ResetHRefStyle "color: red" gives
    /// "visibility: hidden; color: red", and a blank style gives "visibility: hidden". Any other
    /// presence passes ResetHRefStyle through unchanged.
    /// </summary>
    protected string ResetControlStyle =>
      ResetPresence != ElementPresence.PlaceOnly ? ResetHRefStyle :
      "visibility: hidden"+(!string.IsNullOrWhiteSpace(ResetHRefStyle)? "; "+ResetHRefStyle: "");

    protected AErrorFrame ErrorFrameNN =>
      ErrorFrame ?? throw new InvalidOperationException("\"ErrorFrameNN\"-property is not available (\"AEditBox\").")
      ;



    /// <summary>
    /// OnDispose removes this handler again, so the static event does not keep calling a disposed
    /// editor.
    /// </summary>
    protected override void OnInitialized() => go_nt(()=>{
      base.OnInitialized();
      UBrivomex.OnPopModalPopup += ResetSelectionFlags;
      });
    /// <summary>
    /// Repeated after every render, so a reset control created by a later render also gets this
    /// editor as its target.
    /// </summary>
    protected override void OnAfterRender(bool firstRender) => go_nt(()=>{
      base.OnAfterRender(firstRender);
      if(ResetControl != null)
        ResetControl.Target = this;
      });
    /// <summary>
    /// Seeds the cache so InitialText becomes the input's first rendered value.
    /// </summary>
    protected override void On_FirstParametersSet()
      => _Text_ = InitialText;
    protected override void OnDispose() => go_nt(()=>{
      UBrivomex.OnPopModalPopup -= ResetSelectionFlags;
      base.OnDispose();
      });


    /// <summary>
    /// The cache is refreshed and validation runs before listeners get ON_Input, or ON_ChangeExit
    /// for a committed change.
    /// </summary>
    private void InputElement_OnInput() => go_nt(()=>{
      HandleInputChanged();
      OnInput_Invoke();
      });
    private void InputElement_OnChange() => go_nt(()=>{
      HandleInputChanged();
      OnChangeExit_Invoke();
      });

    /// <summary>
    /// A mousedown marks the next focus as click-driven. Focus then selects all the text and arms
    /// _SelectOnMouseUp_, and the following mouseup selects again, deferred, so the text is still
    /// selected after the button is released. Keyboard focus gets only the immediate select.
    /// </summary>
    private bool _MouseDownJustReceived_ = false;
    private bool _SelectOnMouseUp_ = false;
    private void InputElement_OnMouseDown(MouseEventArgs e) => go_nt(()=>{
      _MouseDownJustReceived_ = true;
      OnMouseDown_Invoke(e);
      });
    private void InputElement_OnMouseUp(MouseEventArgs e) => go_nt(()=>{
      if(_SelectOnMouseUp_)
        {
        UHtmlElement.DeferredSelect(InputElement);
        _SelectOnMouseUp_ = false;
        }
      OnMouseUp_Invoke(e);
      });
    /// <summary>
    /// A disabled editor ignores keys entirely, ON_KeyDown included; Ctrl+Delete without Alt or
    /// Shift clears the field.
    /// </summary>
    private void InputElement_OnKeyDown(KeyboardEventArgs e) => go_nt(()=>{
      if(!Enabled)return;
      if((e.Key).IsOneOf("Delete", "Del") && e.CtrlKey && !e.AltKey && !e.ShiftKey)
        ResetManually();
      OnKeyDown_Invoke(e);
      });
    private void InputElement_OnFocus() => go_nt(()=>{
      UHtmlElement.Select(InputElement);
      if(_MouseDownJustReceived_)
        {
        _SelectOnMouseUp_ = true;
        _MouseDownJustReceived_ = false;
        }
      OnFocus_Invoke();
      });
    /// <summary>
    /// Only text with trailing whitespace is rewritten: Text returns the trimmed value and
    /// DoSetText writes it back, so "abc " becomes "abc". Validation reruns only if an error was
    /// showing.
    /// </summary>
    private void InputElement_OnBlur() => go_nt(()=>{
      if(_Text_.EndsWithWhiteSpace())
        {
        var hadError = HasError;
        DoSetText(Text);
        if(hadError)
          HandleInputChanged();
        }
      OnBlur_Invoke();
      });



    private void HandleInputChanged()
      {
      // Reading Text refreshes the cache from the DOM before listeners and validation see it.
      _ = Text;
      OnSetText_Invoke();
      ValidateInput();
      }


    /// <summary>
    /// Clear validates if the text changed; ON_Input is raised only when something was removed, so
    /// clearing an empty field raises nothing.
    /// </summary>
    private void ResetManually()
      {
      var previousText = GetText();
      Clear();
      if(previousText != _Text_)
        OnInput_Invoke();
      }
    /// <summary>
    /// Called for the reset link; returns false and does nothing when disabled, otherwise clears
    /// the field and moves focus back to the input.
    /// </summary>
    private bool ResetClicked()
      {
      if(!Enabled)return false;
      ResetManually();
      UHtmlElement.Focus(InputElement);
      return true;
      }





    public override bool IsEnabled => Enabled && UHtmlElement.IsEnabled(InputElement);
    public override ElementReference? MainElement => InputElement;
    public override ElementReference? AdditionalElement => ResetControl?.MainElement;
    public override string Interop_ErrorMessage => ErrorMessage;

    public override AResetControl Interop_OuterResetControl
      {
      get => OuterResetControl;
      set => OuterResetControl = value;
      }

    public override bool Interop_Focus() => Focus();
    public override bool Interop_DeferredFocus() => DeferredFocus();
    public override bool Interop_Reset() => ResetClicked();









    /// <summary>
    /// Called from the inline onchange and onblur scripts; the editor is found by its UniqueId, and
    /// the call does nothing if none matches.
    /// </summary>
    [JSInvokable]
    public static void wasm_AEditBox_OnChange(string uniqueId)
      {
      UComponentBase.GetByUniqueId<AEditBox>(uniqueId)?.InputElement_OnChange();
      }
    [JSInvokable]
    public static void wasm_AEditBox_OnBlur(string uniqueId)
      {
      UComponentBase.GetByUniqueId<AEditBox>(uniqueId)?.InputElement_OnBlur();
      }


    /// <summary>
    /// Drops any unfinished click-selection sequence when a modal popup is popped.
    /// </summary>
    private void ResetSelectionFlags() => _MouseDownJustReceived_ = _SelectOnMouseUp_ = false;


    /// <summary>
    /// The returned task of the EventCallback is discarded.
    /// </summary>
    private void OnSetText_Invoke()
      {
      ON_SetText?.Invoke();
      ON_SetText_A.InvokeAsync(default);
      }
    private void OnInput_Invoke()
      {
      ON_Input?.Invoke();
      ON_Input_A.InvokeAsync(default);
      }
    private void OnChangeExit_Invoke()
      {
      ON_ChangeExit?.Invoke();
      ON_ChangeExit_A.InvokeAsync(default);
      }
    private void OnKeyDown_Invoke(KeyboardEventArgs e)
      {
      ON_KeyDown?.Invoke(e);
      ON_KeyDown_A.InvokeAsync(e);
      }
    private void OnMouseDown_Invoke(MouseEventArgs e)
      {
      ON_MouseDown?.Invoke(e);
      ON_MouseDown_A.InvokeAsync(e);
      }
    private void OnMouseUp_Invoke(MouseEventArgs e)
      {
      ON_MouseUp?.Invoke(e);
      ON_MouseUp_A.InvokeAsync(e);
      }
    private void OnFocus_Invoke()
      {
      ON_Focus?.Invoke();
      ON_Focus_A.InvokeAsync(default);
      }
    private void OnBlur_Invoke()
      {
      ON_Blur?.Invoke();
      ON_Blur_A.InvokeAsync(default);
      }
    }
  }
