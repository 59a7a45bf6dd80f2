/*
 * Two hand-built Blazor components, AButton and ACheckBox. AButton renders a single button;
 * ACheckBox renders a div holding a label that wraps a checkbox input followed by child content.
 * In each, the class and style attributes are joined from three parts: a state class, a
 * per-instance default copied from a static field when the instance is created, and the caller's
 * value. DOM events go to private handlers that re-check Enabled, then raise a plain Action
 * parameter followed by its EventCallback twin. Element references captured during rendering feed
 * the focus and click helpers, and ACheckBox reads and writes the checked state through interop
 * calls with its input reference, caching it in _Value_ for the rendered checked attribute.
 */
using System;
using System.Collections.Generic;
using TELRENEX;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;

namespace BookRegistry.Client.Shared
{
  #region [--------------------------- A-Button group --------------------------------------------------------------------------------------------------------------]
  /// <summary>
  /// Warning: input forms.
  /// </summary>
  public class AButton : AComponent
  {
    #region [-----STATIC ONES]
    /// <summary>
    /// Null unless set; Style_0 copies it when a button is created, so changing it later affects
    /// only buttons created afterwards.
    /// </summary>
    public static string DefaultStyle;
    /// <summary>
    /// Copied into Classes_0 per instance; a caller that passes Classes_0 replaces these defaults
    /// instead of adding to them.
    /// </summary>
    public static string DefaultClasses = "btn btn-secondary btn-sm";
    #endregion

    /// <summary>
    /// Кнопка (root element).
    /// </summary>
    public ElementReference? ButtonElement { get; protected set; } = null;



    /// <summary>
    /// Для вставленного контента.
    /// </summary>
    [Parameter]
    public RenderFragment ChildContent { get; set; }
    /// <summary>
    /// Идентификатор, поддержка модели DOM.
    /// </summary>
    [Parameter]
    public string ID { get; set; } = null;
    /// <summary>
    /// Default list of classes, applied before <see cref="Classes"/>.
    /// </summary>
    [Parameter]
    public string Classes_0 { get; set; } = DefaultClasses;
    /// <summary>
    /// list of classes, similar to the class attribute..
    /// </summary>
    [Parameter]
    public string Classes { get; set; } = null;
    /// <summary>
    /// Default CSS Styles, applied before <see cref="Style"/>.
    /// </summary>
    [Parameter]
    public string Style_0 { get; set; } = DefaultStyle;
    /// <summary>
    /// CSS Styles to apply on the element, similar to the style attribute.
    /// </summary>
    [Parameter]
    public string Style { get; set; } = null;
    /// <summary>
    /// Описание подсказки.
    /// </summary>
    [Parameter]
    public string Title { get; set; } = null;
    /// <summary>
    /// Hotkey access definition string.
    /// </summary>
    [Parameter]
    public string AccessKey { get; set; } = null;
    /// <summary>
    /// Emitted only while Focusable is true; otherwise the render writes -1, which takes the button
    /// out of the tab order.
    /// </summary>
    [Parameter]
    public int? TabIndex { get; set; } = null;
    /// <summary>
    /// When false, the render sets the disabled attribute and the disabled state class, and Click
    /// and both event handlers do nothing.
    /// </summary>
    [Parameter]
    public bool Enabled { get; set; } = true;
    /// <summary>
    /// When false, tabindex becomes -1 and a focus event calls UPage.FocusBackground instead of
    /// raising the ON_Focus callbacks.
    /// </summary>
    [Parameter]
    public bool Focusable { get; set; } = true;



    /// <summary>
    /// The synchronous Action runs before the EventCallback of the same event.
    /// </summary>
    [Parameter]
    public Action ON_Click { get; set; }
    [Parameter]
    public Action ON_Focus { get; set; }



    /// <summary>
    /// OnClick_Invoke does not await InvokeAsync, so the handler returns before an async callback
    /// completes; an unset EventCallback does nothing.
    /// </summary>
    [Parameter]
    public EventCallback ON_Click_A { get; set; }
    [Parameter]
    public EventCallback ON_Focus_A { get; set; }



    /// <summary>
    /// Attributes the component does not declare are collected here and written to the button
    /// before the explicit ones.
    /// </summary>
    [Parameter(CaptureUnmatchedValues = true)]
    public Dictionary<string, object> Attributes { get; set; } = null;



    /// <summary>
    /// Returns false without touching the element when disabled; otherwise returns what
    /// UHtmlElement.Click reports.
    /// </summary>
    public bool Click() { return (Enabled)? UHtmlElement.Click(ButtonElement): false; }
    /// <summary>
    /// Because &amp;&amp; short-circuits, Click is attempted only after Focus reports success.
    /// </summary>
    public bool FocusClick() { return Focus() && Click(); }
    public bool Focus() => UHtmlElement.Focus(ButtonElement);
    public bool DeferredFocus() => UHtmlElement.DeferredFocus(ButtonElement);
    public bool DeferredFocus(int milliseconds) => UHtmlElement.DeferredFocus(ButtonElement, milliseconds);



    /// <summary>
    /// Placed first in the class attribute; an enabled button with default classes and null Classes
    /// gets "a_button_EnabledBUTTON btn btn-secondary btn-sm ".
    /// </summary>
    protected string ButtonElement_EDClass => (Enabled)? "a_button_EnabledBUTTON": "a_button_DisabledBUTTON";



    /// <summary>
    /// Enabled is checked again when the event arrives, so no click callbacks fire for a disabled
    /// button.
    /// </summary>
    private void ButtonElement_OnClick(MouseEventArgs e) => go_nt(() => { if (Enabled) OnClick_Invoke(e); }, "ButtonElement_OnClick");
    /// <summary>
    /// If the button is disabled, nothing happens; if it cannot take focus, focus is moved to the
    /// background and the ON_Focus callbacks are skipped.
    /// </summary>
    private void ButtonElement_OnFocus(FocusEventArgs e) => go_nt(() => { if (!Enabled) return; if (Focusable) OnFocus_Invoke(e); else UPage.FocusBackground(); }, "ButtonElement_OnFocus");



    /// <summary>
    /// Both the Enabled parameter and the UHtmlElement check of the rendered element must agree.
    /// </summary>
    public override bool IsEnabled => Enabled && UHtmlElement.IsEnabled(ButtonElement);
    public override ElementReference? MainElement => ButtonElement;
    public override bool Interop_Focus() => Focus();
    public override bool Interop_DeferredFocus() => DeferredFocus();
    public override bool Interop_Click() => Click();



    /// <summary>
    /// Runs after the Enabled check in ButtonElement_OnClick; the mouse arguments go only to the
    /// EventCallback.
    /// </summary>
    private void OnClick_Invoke(MouseEventArgs e)
    {
      ON_Click?.Invoke();
      ON_Click_A.InvokeAsync(e);
    }
    private void OnFocus_Invoke(FocusEventArgs e)
    {
      ON_Focus?.Invoke();
      ON_Focus_A.InvokeAsync(e);
    }

    /// <summary>
    /// Builds one button element around ChildContent; any exception is passed to
    /// UComponentBase.ProcessRenderingError with the component type.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder __builder) // HTML GENERATING
    {
      try
      {
        __builder.OpenElement(0, "button");
        __builder.AddMultipleAttributes(1, Attributes);

        __builder.AddAttribute(2, "id", ID);
        __builder.AddAttribute(3, "class", ButtonElement_EDClass + " " + Classes_0 + " " + Classes);
        // With Style_0 null and Style "color:red", this yields "; color:red".
        __builder.AddAttribute(4, "style", Style_0 + "; " + Style);
        __builder.AddAttribute(5, "title", Title);
        // A null TabIndex on a focusable button leaves the attribute out.
        __builder.AddAttribute(6, "tabindex", (Focusable)? TabIndex: -1);
        __builder.AddAttribute(7, "accesskey", AccessKey);
        // A null value leaves disabled off when the button is enabled.
        __builder.AddAttribute(8, "disabled", (Enabled)? null: "true");
        __builder.AddAttribute(9, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ButtonElement_OnClick));
        __builder.AddAttribute(10, "onfocus", EventCallback.Factory.Create<FocusEventArgs>(this, ButtonElement_OnFocus));

        // ButtonElement stays null until the first render completes, so the helpers called before
        // then receive null.
        __builder.AddElementReferenceCapture(11, __ref => ButtonElement = __ref);

        __builder.AddContent(12, ChildContent);

        __builder.CloseElement();
      }
      catch (Exception ex) { UComponentBase.ProcessRenderingError(GetType(), ex, true); }
    }
  }
  #endregion



  #region [--------------------------- ACheckBox group --------------------------------------------------------------------------------------------------------------]
  /// <summary>
  /// Warning: input forms.
  /// </summary>
  public class ACheckBox : AComponent
  {
    /// <summary>
    /// Cached checked state: seeded from InitialValue, refreshed by every Value read and
    /// SHELL_DoSetValue call, and rendered as the checked attribute.
    /// </summary>
    private bool _Value_;
    #region [-----STATIC ONES]
    public static string DefaultContainerStyle = "display: inline";
    public static string DefaultInputClasses;
    /// <summary>
    /// INPUT STYLE BY DEFAULT.
    /// </summary>
    public static string DefaultInputStyle;
    public static string DefaultLabelClasses;
    public static string DefaultLabelStyle = "margin: 0";
    #endregion

    /// <summary>
    /// INPUT (root element).
    /// </summary>
    public ElementReference? InputElement { get; protected set; } = null;
    /// <summary>
    /// ASSOC. LABEL.
    /// </summary>
    public ElementReference? LabelElement { get; protected set; } = null;



    /// <summary>
    /// Rendered inside the label after the input, so by HTML label rules, clicking it also toggles
    /// the checkbox.
    /// </summary>
    [Parameter]
    public RenderFragment ChildContent { get; set; }
    /// <summary>
    /// ID ATTRIBUTE, FOR CONTAINER.
    /// </summary>
    [Parameter]
    public string ContainerId { get; set; } = null;
    /// <summary>
    /// list of classes, similar to the class attribute..
    /// </summary>
    [Parameter]
    public string ContainerClasses { get; set; } = null;
    /// <summary>
    /// Default CSS Styles of the container, applied before <see cref="ContainerStyle"/>.
    /// </summary>
    [Parameter]
    public string ContainerStyle_0 { get; set; } = DefaultContainerStyle;
    /// <summary>
    /// CSS Styles to apply on the element, similar to the style attribute.
    /// </summary>
    [Parameter]
    public string ContainerStyle { get; set; } = null;
    /// <summary>
    /// Applied to the input element; ContainerId goes on the surrounding div.
    /// </summary>
    [Parameter]
    public string InputId { get; set; } = null;
    /// <summary>
    /// Default list of input classes, applied before <see cref="InputClasses"/>.
    /// </summary>
    [Parameter]
    public string InputClasses_0 { get; set; } = DefaultInputClasses;
    /// <summary>
    /// list of classes, similar to the class attribute..
    /// </summary>
    [Parameter]
    public string InputClasses { get; set; } = null;
    /// <summary>
    /// Default CSS Styles of the input, applied before <see cref="InputStyle"/>.
    /// </summary>
    [Parameter]
    public string InputStyle_0 { get; set; } = DefaultInputStyle;
    /// <summary>
    /// CSS Styles to apply on the input element.
    /// </summary>
    [Parameter]
    public string InputStyle { get; set; } = null;
    [Parameter]
    public string LabelId { get; set; } = null;
    /// <summary>
    /// Default list of label classes, applied before <see cref="LabelClasses"/>.
    /// </summary>
    [Parameter]
    public string LabelClasses_0 { get; set; } = DefaultLabelClasses;
    /// <summary>
    /// list of classes, similar to the class attribute..
    /// </summary>
    [Parameter]
    public string LabelClasses { get; set; } = null;
    /// <summary>
    /// Default CSS Styles of the label, applied before <see cref="LabelStyle"/>.
    /// </summary>
    [Parameter]
    public string LabelStyle_0 { get; set; } = DefaultLabelStyle;
    /// <summary>
    /// CSS Styles to apply on the element, similar to the style attribute.
    /// </summary>
    [Parameter]
    public string LabelStyle { get; set; } = null;
    /// <summary>
    /// Written to both the label and the input.
    /// </summary>
    [Parameter]
    public string Title { get; set; } = null;
    /// <summary>
    /// Hotkey access definition string.
    /// </summary>
    [Parameter]
    public string AccessKey { get; set; } = null;
    [Parameter]
    public int? TabIndex { get; set; } = null;
    /// <summary>
    /// Read only in On_FirstParametersSet; changing it afterwards does not change the box.
    /// </summary>
    [Parameter]
    public bool InitialValue { get; set; } = false;
    /// <summary>
    /// Gates only the Enter key; "*" toggles whatever this is set to.
    /// </summary>
    [Parameter]
    public bool ToggleOnEnterKey { get; set; } = true;
    [Parameter]
    public bool Enabled { get; set; } = true;



    /// <summary>
    /// Raised by every set, reset and toggle and after DOM input, while ON_Input is raised only for
    /// changes that come from the user.
    /// </summary>
    [Parameter]
    public Action ON_SetValue { get; set; }
    [Parameter]
    public Action ON_Input { get; set; }
    [Parameter]
    public Action ON_Click { get; set; }
    [Parameter]
    public Action<KeyboardEventArgs> ON_KeyDown { get; set; }



    [Parameter]
    public EventCallback ON_SetValue_A { get; set; }
    [Parameter]
    public EventCallback ON_Input_A { get; set; }
    [Parameter]
    public EventCallback ON_Click_A { get; set; }
    [Parameter]
    public EventCallback<KeyboardEventArgs> ON_KeyDown_A { get; set; }



    [Parameter(CaptureUnmatchedValues = true)]
    public Dictionary<string, object> Attributes { get; set; } = null;



    /// <summary>
    /// The getter reads the live DOM state and refreshes _Value_ as a side effect; the setter goes
    /// through SetValue and raises ON_SetValue.
    /// </summary>
    public bool Value { get { return _Value_ = SHELL_GetValue(); } set { SetValue(value); } }



    /// <summary>
    /// A null interop result is treated as false.
    /// </summary>
    private bool SHELL_GetValue() => JS.Invoke<bool?>("ACheckBox_GetValue", InputElement)??default;
    /// <summary>
    /// The assignment inside the argument updates the cache before the call is made.
    /// </summary>
    private void SHELL_DoSetValue(bool value) => JS.Invoke("ACheckBox_SetValue", InputElement, _Value_ = value);
    /// <summary>
    /// Returns the value passed in, not the DOM state, and raises ON_SetValue even when the state
    /// is unchanged.
    /// </summary>
    public bool SetValue(bool value) { bool _state = SHELL_GetValue(); SHELL_DoSetValue(value); OnSetValue_Invoke(); return value; }
    public void Reset() => SetValue(false);
    /// <summary>
    /// Starts from the DOM state, not the cache: a box that is checked in the DOM is set to false
    /// and false is returned.
    /// </summary>
    public bool Toggle() { bool _result = !SHELL_GetValue(); SHELL_DoSetValue(_result); OnSetValue_Invoke(); return _result; }
    /// <summary>
    /// These focus helpers return false when disabled, without touching the element.
    /// </summary>
    public bool Focus() => ((Enabled)? UHtmlElement.Focus(InputElement): false);
    public bool DeferredFocus() => ((Enabled)? UHtmlElement.DeferredFocus(InputElement): false);
    public bool DeferredFocus(int milliseconds) => ((Enabled)? UHtmlElement.DeferredFocus(InputElement, milliseconds): false);



    protected bool FlagValue => _Value_;
    protected string InputElement_EDClass => (Enabled)? "a_checkbox_EnabledINPUT": "a_checkbox_DisabledINPUT";
    protected string LabelElement_EDClass => (Enabled)? "a_checkbox_EnabledInputLABEL": "a_checkbox_DisabledInputLABEL";



    /// <summary>
    /// Seeds the cache so the first render's checked attribute shows InitialValue.
    /// </summary>
    protected override void On_FirstParametersSet() => _Value_ = InitialValue;
    /// <summary>
    /// Refreshes the cache from the DOM and raises ON_SetValue, then ON_Input.
    /// </summary>
    private void InputElement_OnInput() => go_nt(() => { HandleInputChanged(); OnInput_Invoke(); }, "InputElement_OnInput");
    private void InputElement_OnClick(MouseEventArgs e) => go_nt(() => { if (Enabled) OnClick_Invoke(e); }, "InputElement_OnClick");
    /// <summary>
    /// As recognized by UInput: "+" checks, "-" or Delete/Del unchecks, and "*" or Enter (if
    /// ToggleOnEnterKey) toggles; ON_KeyDown then fires for every key while enabled.
    /// </summary>
    private void InputElement_OnKeyDown(KeyboardEventArgs e) => go_nt(() => { if (!Enabled) return; if (UInput.IsPureKey(e, "+", null)) SetManually(); else if (UInput.IsPureKey(e, "-", null) || UInput.IsPureKey(e, "Delete", "Del")) ResetManually(); else if (UInput.IsPureKey(e, "*", null) || (UInput.IsPureEnterKey(e) && ToggleOnEnterKey)) ToggleManually(); OnKeyDown_Invoke(e); }, "InputElement_OnKeyDown");
    private void HandleInputChanged()
    {
      // Discarding the getter result still runs its refresh of _Value_ from the DOM.
      _ = Value;
      OnSetValue_Invoke();
    }
    /// <summary>
    /// ON_Input fires only on a real change: pressing "+" on a box already checked gives old true
    /// equal to _Value_ true, so only ON_SetValue fires.
    /// </summary>
    private void SetManually()
    {
      var old = SHELL_GetValue();
      SetValue(true);
      if (!(old == _Value_)) OnInput_Invoke();
    }
    /// <summary>
    /// Same rule as SetManually, with false as the target state.
    /// </summary>
    private void ResetManually()
    {
      var old = SHELL_GetValue();
      Reset();
      if (!(old == _Value_)) OnInput_Invoke();
    }
    /// <summary>
    /// A toggle always changes the state, so ON_Input fires unconditionally.
    /// </summary>
    private void ToggleManually()
    {
      Toggle();
      OnInput_Invoke();
    }



    /// <summary>
    /// Both the parameter and the UHtmlElement check of the input must agree.
    /// </summary>
    public override bool IsEnabled => Enabled && UHtmlElement.IsEnabled(InputElement);
    public override ElementReference? MainElement => InputElement;
    /// <summary>
    /// Exposes the label as the secondary element next to MainElement.
    /// </summary>
    public override ElementReference? AdditionalElement => LabelElement;
    public override bool Interop_Focus() => Focus();
    public override bool Interop_DeferredFocus() => DeferredFocus();



    /// <summary>
    /// The EventCallbacks here receive null as their argument.
    /// </summary>
    private void OnSetValue_Invoke()
    {
      ON_SetValue?.Invoke();
      ON_SetValue_A.InvokeAsync(null);
    }
    private void OnInput_Invoke()
    {
      ON_Input?.Invoke();
      ON_Input_A.InvokeAsync(null);
    }
    private void OnClick_Invoke(MouseEventArgs e)
    {
      ON_Click?.Invoke();
      ON_Click_A.InvokeAsync(e);
    }
    private void OnKeyDown_Invoke(KeyboardEventArgs e)
    {
      ON_KeyDown?.Invoke(e);
      ON_KeyDown_A.InvokeAsync(e);
    }



    /// <summary>
    /// Builds a div holding a label, which contains the input, a whitespace markup node and
    /// ChildContent.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder __builder) // HTML GENERATING
    {
      try
      {
        __builder.OpenElement(0, "div");
        __builder.AddMultipleAttributes(1, Attributes);

        __builder.AddAttribute(2, "id", ContainerId);
        __builder.AddAttribute(3, "class", ContainerClasses);
        // With the default container style and null ContainerStyle, this yields "display: inline;
        // ".
        __builder.AddAttribute(4, "style", ContainerStyle_0 + "; " + ContainerStyle);

        __builder.OpenElement(5, "label");
        __builder.AddAttribute(6, "class", LabelElement_EDClass + " " + LabelClasses_0 + " " + LabelClasses);
        __builder.AddAttribute(7, "style", LabelStyle_0 + "; " + LabelStyle);
        __builder.AddAttribute(8, "title", Title);
        __builder.AddAttribute(9, "accesskey", AccessKey);

        __builder.AddElementReferenceCapture(10, __ref => LabelElement = __ref);

        __builder.OpenElement(11, "input");

        __builder.AddAttribute(12, "id", InputId);
        __builder.AddAttribute(13, "type", "checkbox");
        __builder.AddAttribute(14, "class", InputElement_EDClass + " " + InputClasses_0 + " " + InputClasses);
        __builder.AddAttribute(15, "style", InputStyle_0 + "; " + InputStyle);
        __builder.AddAttribute(16, "title", Title);
        __builder.AddAttribute(17, "tabindex", TabIndex);
        // Takes the cached flag, so each re-render writes the last value the cache knew back onto
        // the input.
        __builder.AddAttribute(18, "checked", FlagValue);
        __builder.AddAttribute(19, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, InputElement_OnInput));
        __builder.AddAttribute(20, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, InputElement_OnClick));
        __builder.AddAttribute(21, "onkeydown", EventCallback.Factory.Create<KeyboardEventArgs>(this, InputElement_OnKeyDown));
        __builder.AddAttribute(22, "disabled", (Enabled)? null: "true");

        // InputElement stays null until the first render, and interop calls made before then pass
        // null.
        __builder.AddElementReferenceCapture(23, __ref => InputElement = __ref);

        __builder.CloseElement();
        __builder.AddMarkupContent(24, "\r\n   ");
        __builder.AddContent(25, ChildContent);
        // Closes the label; the next CloseElement closes the div.
        __builder.CloseElement();

        __builder.CloseElement();
      }
      catch (Exception ex) { UComponentBase.ProcessRenderingError(GetType(), ex, true); }
    }
  }
  #endregion
}
