/*
 * Blazor check box built on AComponent, with separate ids, classes and styles for its container,
 * input and label, an initial value, and paired Action and EventCallback handlers. Value changes
 * run through SetValue, which converts the bool with BuildIsChecked, stores it with
 * SetAsCurrentValue and then raises the input and set-value callbacks in that order. Toggle and
 * the Value setter reuse SetValue, while Reset stores InitialValue directly and raises neither
 * callback. Focusing always targets InputElement, whereas MainElement reports LabelElement and
 * AdditionalElement reports the input. IsEnabled needs both the Enabled parameter and a defined
 * InputElement.
 */
namespace BookRegistry.Client.Shared
{
    using  System;
    using  System.Collections.Generic;
    using  System.Linq.Expressions;
    using Microsoft.AspNetCore.Components; 
    using Microsoft.AspNetCore.Components.Web;
    using CommonHelpers.WASM;

    /// <summary>
    ///     Box-style check box
    /// </summary>
    /// <remakrs>
    ///     This control builds a host Div-box that wraps a native Html.CheckBox containing an "off-screen"
    ///     captions ("On"/"Off") that surmounts the native CheckBox and must be displayed. The native CheckBox
    ///     is styled with a custom style to get same dimensions on all devices and browsers
    ///     
    ///     The control is a three-part structure, which consists of the three parts:
    ///         1) <div   id="div_@api()"
    ///                   class="div_@api()" style="">
    ///                   
    ///  layer 1:
    ///                             <div   id="frame_@api()" class="frame_@api()" style="">
    ///                                    <label id="label_@api()"  for="checkbox"
    ///                                           class="element_@api()" title="@api.label_title()" style="">
    /// 
    ///  layer 2 :                    
    ///                                    </label>
    /// 
    ///  layer 3:
    ///                                     <input  type="checkbox" title="@api.checkbox_title()" id="checkbox"
    ///                                                   name="checkbox" checked="false"
    ///                                                   class="element_@api()" style="" />
    ///                               </div>
    ///       </div>
    /// </remarks>
    public partial class ACheckBox : AComponent
    {   public                      ElementReference?   InputElement
                                    {   get;
                                        // Only derived code may assign the input reference;
                                        // IsEnabled, AdditionalElement and every focus path here
                                        // read it.
                                        protected set;
                                    }
        /// <summary>
        /// MainElement returns this label reference, while the focus methods go to InputElement
        /// instead.
        /// </summary>
        public                      ElementReference?   LabelElement
                                    {   get;
                                        protected set;
                                    }
        [Parameter]
        public RenderFragment?      ChildContent
                                    { get; set; }

        [Parameter]
        public string?              ContainerId
                                    { get; set; }
        [Parameter]
        public string?              ContainerClasses
                                    { get; set; }
/// <summary>
/// These Default* members are public statics, not consts, so reassigning one changes it for all
/// ACheckBox instances at once.
/// </summary>
static      public string           DefaultContainerStyle           = "";
        [Parameter]
        public string?              ContainerStyle_0
                                    { get; set; }
        [Parameter]
        public string?              ContainerStyle
                                    { get; set; }

        [Parameter]
        public string?              InputId
                                    { get; set; }
        [Parameter]
        public string?              InputClasses_0
                                    { get; set; }
        [Parameter]
        public string?              InputClasses
                                    { get; set; }
static      public string           DefaultInputClasses             = "input_checkbox";

        [Parameter]
        public string?              InputStyle_0
                                    { get; set; }
        [Parameter]
        public string?              InputStyle
                                    { get; set; }
static      public string           DefaultInputStyle               = "";

        [Parameter]
        public string?              LabelId
                                    { get; set; }
        [Parameter]
        public string?              LabelClasses_0
                                    { get; set; }
        [Parameter]
        public string?              LabelClasses
                                    { get; set; }
static      public string           DefaultLabelClasses             = "label_checkbox flexbox-vertical-centerer";

        [Parameter]
        public string?              LabelStyle_0
                                    { get; set; }
        [Parameter]
        public string?              LabelStyle
                                    { get; set; }
static      public string           DefaultLabelStyle               = "";

        [Parameter]
        public string?              Title
                                    { get; set; }
        [Parameter]
        public string?              AccessKey
                                    { get; set; }
        [Parameter]
        public int?                 TabIndex
                                    { get; set; }

        /// <summary>
        /// Defaults to false, and IsEnabled also needs InputElement, so DeferredFocus(int) refuses
        /// a box that is disabled or has no input element yet.
        /// </summary>
        [Parameter]
        public bool                 Enabled
                                    { get; set; }

        /// <summary>
        /// The value Reset restores; Reset itself calls neither the input nor the set-value
        /// callbacks.
        /// </summary>
        [Parameter]
        public bool                 InitialValue
                                    { get; set; }

        [Parameter]
        public bool                 ToggleOnEnterKey
                                    { get; set; }

        /// <summary>
        /// Invoked after ON_Input on every SetValue call, even when SetAsCurrentValue reports that
        /// nothing changed.
        /// </summary>
        [Parameter]
        public Action?              ON_SetValue
                                    { get; set; }

        [Parameter]
        public Action?              ON_Input
                                    { get; set; }

        [Parameter]
        public Action?              ON_Click
                                    { get; set; }

        [Parameter]
        public Action<KeyboardEventArgs>?
                                    ON_KeyDown
                                    { get; set; }

        [Parameter]
        public EventCallback        ON_SetValue_A
                                    { get; set; }
        [Parameter]
        public EventCallback        ON_Input_A
                                    { get; set; }
        [Parameter]
        public EventCallback        ON_Click_A
                                    { get; set; }
        [Parameter]
        public EventCallback<KeyboardEventArgs>
                                    ON_KeyDown_A
                                    { get; set; }

        /// <summary>
        /// Gathers every attribute set on the component that matches no declared parameter; Blazor
        /// allows one such property per component.
        /// </summary>
        [Parameter(CaptureUnmatchedValues = true)]
        public Dictionary<string, object>?  Attributes
                                            { get; set; }
        /// <summary>
        /// Reads the backing _Value; assignment goes through SetValue, so it raises both callbacks
        /// and drops SetValue's boolean result.
        /// </summary>
        public bool                 Value
                                    {
                                        get { return _Value; }
                                            set { _ = SetValue(value); }
                                    }

        ///
        /// <returns>
        ///     <see langword="true"/> - the value has been changed, but still can be <see langword="false"/>;
        ///     <see langword="false"/> - the value has not been changed;
        /// </returns>
        public bool                 SetValue(bool value)
                                    {   WriteEventTraceMessage($"{ID}.Input_ONINPUT(Value = {value});  -- ENTRY POINT");
                                        // Converts the requested bool with BuildIsChecked, then
                                        // stores it with SetAsCurrentValue; that result is held to
                                        // return after the callbacks run.
                                        var isch = BuildIsChecked(value);
                                        var issetascurrentvalue = SetAsCurrentValue(isch);
                                        // Both callbacks run on every call, in this order,
                                        // whatever SetAsCurrentValue returned, and their own
                                        // results are discarded.
                                        _ = InvokeCallback(() => ON_Input, ON_Input_A, () => ON_Input_A.HasDelegate);
                                        _ = InvokeCallback(() => ON_SetValue, ON_SetValue_A, () => ON_SetValue_A.HasDelegate);
                                        return issetascurrentvalue;
                                    }

        /// <summary>
        /// Restores InitialValue through BuildIsChecked and SetAsCurrentValue rather than SetValue,
        /// so a reset fires no input or set-value callback.
        /// </summary>
        public void                 Reset()
                                    {   WriteEventTraceMessage($"{ID}.Reset();  -- ENTRY POINT");
                                        // Asks for a new render only when SetAsCurrentValue returns
                                        // true.
                                        if(SetAsCurrentValue(BuildIsChecked(InitialValue)))
                                            StateHasChanged();
                                    }

        /// <summary>
        /// Inverts the current Value and passes it to SetValue, so a toggle raises the same
        /// callbacks as a set; with Value false it calls SetValue(true).
        /// </summary>
        public bool                 Toggle()
                                    {   WriteEventTraceMessage($"{ID}.Toggle(); OldValue == {Value} -- ENTRY POINT");
                                        return SetValue(!Value);
                                    }

        /// <summary>
        /// Unlike AButton.Focus, calls Interop_Focus directly rather than any focus callback, and
        /// returns false when InputElement is unset.
        /// </summary>
        public bool                 Focus()
                                    {   WriteEventTraceMessage($"{ID}.Input_ONFOCUS()  -- ENTRY POINT");
                                        // Gives focus to the input element.
                                        return Interop_Focus();
                                    }

        /// <summary>
        /// No IsEnabled check here; only a missing InputElement makes it return false.
        /// </summary>
        public bool                 DeferredFocus()
                                    {   WriteEventTraceMessage($"{ID}.DeferredFocus() -- ENTRY POINT");
                                        return Interop_DeferredFocus();
                                    }

        /// <summary>
        /// Checks IsEnabled first, then discards the result of Interop_DeferredFocus(milliseconds)
        /// and returns true, so true means the delayed request was started, not that focus arrived.
        /// </summary>
        public bool                 DeferredFocus(int milliseconds)
                                    { WriteEventTraceMessage($"{ID}.DeferredFocus() -- ENTRY POINT; Delaying the focusing by {milliseconds} milliseconds");
                                        if(!IsEnabled)
                                            return false;   // General error
                                        _ = Interop_DeferredFocus(milliseconds);
                                        return true;
                                    }

        /// <summary>
        /// Read-only alias of Value for derived code; having no setter, it never raises callbacks.
        /// </summary>
        protected bool              FlagValue
                                    {   get { return Value; }
                                    }

        /// <summary>
        /// Same bracketing as AButton: the TextExpressionData_ED output wrapped in "[ ... ]", or a
        /// literal input tag text when it fails; the label property below follows the same rule.
        /// </summary>
        protected string            InputElement_EDClass
                                    => InputElement.TextExpressionData_ED(out var ed1)?     $"[ {ed1} ]"
                                                                                      :     "[ <input type=\"checkbox\" /> ]";

        protected string            LabelElement_EDClass
                                    => LabelElement.TextExpressionData_ED(out var ed2)?     $"[ {ed2} ]"
                                                                                      :     "[ <label for=\"checkbox\" /> ]";
        protected override void     On_FirstParametersSet()
                                    {   _ = GetFirstParameters(UniqueSerial: FirstValidationFlag);
                                    }
        /// <summary>
        /// Both must hold: until InputElement is set, IsEnabled is false even with Enabled true.
        /// </summary>
        public override bool        IsEnabled
                                    => Enabled && InputElement.IsDefined();

        /// <summary>
        /// The label is the main element, while the input is exposed as AdditionalElement and is
        /// the one the focus methods use.
        /// </summary>
        public override ElementReference? 
                                    MainElement
                                    {   get
                                        {   return LabelElement;
                                        }
                                    }

        public override ElementReference? 
                                    AdditionalElement
                                    {   get
                                        {   return InputElement;
                                        }
                                    }

        /// <summary>
        /// When InputElement has a value, discards JSR_FocusElement's result and returns true;
        /// otherwise traces the missing element and returns false.
        /// </summary>
        public override bool        Interop_Focus()
                                    {   if(InputElement.HasData(out var element))
                                        {   _ = JSR_FocusElement(element);
                                            return true;
                                        }

                                        WriteEventTraceMessage($"{ID}.JSRInterop_Focus(): returned false -- Error, [InputElement] is not defined");
                                        return false;

                                    }
        /// <summary>
        /// Same pattern, issuing JSR_DeferredElementFocusing for the input element.
        /// </summary>
        public override bool        Interop_DeferredFocus()
                                    {   if(InputElement.HasData(out var element))
                                        {   _ = JSR_DeferredElementFocusing(element);
                                            return true;
                                        }

                                        WriteEventTraceMessage($"{ID}.JSRInterop_DeferredFocus(): returned false -- Error, [InputElement] is not defined");
                                        return false;

                                    }
        /// <summary>
        /// Hands markup building to DesignBuildRenderTree with the "checkbox" kind and a
        /// "[ChildContent]" placeholder text.
        /// </summary>
        protected override void     BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
                                    {   DesignBuildRenderTree(__builder, "checkbox", "[ChildContent]");
                                    }
    }
}
