/*
 * Backs a text input component that keeps its text in a private field, reports changes through
 * paired Action and EventCallback parameters, and shows validation results in an attached error
 * frame. Text enters through SetText (directly, via the Text property or via Clear) or from the
 * browser through static JSInvokable handlers that find the instance by a unique id in
 * GlobalStateDictionary. Validation is delegated to InputValidationCallback, and its verdict is
 * pushed into ErrorFrame through SetError or ResetError; ErrorMessage and HasError read that frame
 * back. An optional outer reset control is linked both ways: assigning OuterResetControl makes
 * this box its Owner and detaches the previous control.
 */
using System;
using System.Collections.Generic;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;

namespace BookRegistry.Client.Shared
{
    public partial class AEditBox : AComponent
    {
        // constants

        public static string DefaultInputClasses = "EditBoxInputStandard";
        /// <summary>
        /// Empty by default, so InputStyle yields an empty string unless a caller passes one.
        /// </summary>
        public static string DefaultInputStyle = "";
        public static string DefaultContainerStyle = "";

        /// <summary>
        /// Read only by the ResetPresence initializer, so changing this static affects boxes
        /// constructed afterwards, not existing ones.
        /// </summary>
        public static ElementPresence DefaultResetPresence = ElementPresence.AutoPresent;


        // properties

        protected AErrorFrame   ErrorFrame;
        /// <summary>
        /// The inner reset control; AdditionalElement and Interop_Reset go through it and yield
        /// null or false while it is unset.
        /// </summary>
        protected AResetControl ResetControl;

        /// <summary>
        /// Nullable because the element may be unset; the focus methods below report false in that
        /// case.
        /// </summary>
        public ElementReference? InputElement { get; protected set; }

        public static string ResetHRefValue { get { return "(clear)"; } }
        public static string ResetHRefTitle { get { return "Clear the text"; } }

        [Parameter]
        public string ContainerId { get; set; }
        [Parameter]
        public string ContainerClasses { get; set; } = null;
        [Parameter]
        public string ContainerStyle_0 { get; set; } = null;
        /// <summary>
        /// ContainerStyle_0 holds what a caller passed, with null meaning "not given"; this getter
        /// falls back to DefaultContainerStyle at read time, so changing that static later affects
        /// every box that left the parameter null.
        /// </summary>
        [Parameter]
        public string ContainerStyle
        {
            get { return ContainerStyle_0 != null ? ContainerStyle_0 : DefaultContainerStyle; }
            set { ContainerStyle_0 = value; }
        }

        [Parameter]
        public bool IsPasswordEditor { get; set; } = false;
        [Parameter]
        public string InputId { get; set; }
        [Parameter]
        public string InputClasses_0 { get; set; } = null;
        /// <summary>
        /// Same pattern as ContainerStyle: with InputClasses_0 null and the default unchanged, this
        /// reads "EditBoxInputStandard".
        /// </summary>
        [Parameter]
        public string InputClasses
        {
            get { return (InputClasses_0 != null ? InputClasses_0 : DefaultInputClasses); }
            set { InputClasses_0 = value; }
        }
        [Parameter]
        public string InputStyle_0 { get; set; } = null;
        [Parameter]
        public string InputStyle
        {
            get { return (InputStyle_0 != null ? InputStyle_0 : DefaultInputStyle); }
            set { InputStyle_0 = value; }
        }
        [Parameter]
        public string ResetHRefId { get; set; } = null;
        [Parameter]
        public string ResetHRefClasses { get; set; } = null;
        [Parameter]
        public string ResetHRefStyle { get; set; } = null;
        [Parameter]
        public string Title { get; set; } = null;
        [Parameter]
        public string AccessKey { get; set; } = null;
        [Parameter]
        public int? TabIndex { get; set; } = null;
        [Parameter]
        public bool Enabled { get; set; } = true;
        [Parameter]
        public ElementPresence ResetPresence { get; set; } = DefaultResetPresence;
        [Parameter]
        public string InitialText { get; set; } = null;
        [Parameter]
        public string Placeholder { get; set; } = null;
        /// <summary>
        /// Fires from SetText only when the text actually changes, and before any validation runs.
        /// </summary>
        [Parameter]
        public Action ON_SetText { get; set; } = null;
        [Parameter]
        public Action ON_Input { get; set; } = null;
        [Parameter]
        public Action ON_ChangeExit { get; set; } = null;
        [Parameter]
        public Action<KeyboardEventArgs> ON_KeyDown { get; set; } = null;
        [Parameter]
        public Action<MouseEventArgs>    ON_MouseDown { get; set; } = null;
        [Parameter]
        public Action<MouseEventArgs>    ON_MouseUp { get; set; } = null;
        [Parameter]
        public Action ON_Focus { get; set; } = null;
        [Parameter]
        public Action ON_Blur { get; set; } = null;
        /// <summary>
        /// Each _A callback is invoked right after its Action counterpart; the Empty defaults let
        /// the code call InvokeAsync without a null check.
        /// </summary>
        [Parameter]
        public EventCallback ON_SetText_A { get; set; } = EventCallback.Empty;
        [Parameter]
        public EventCallback ON_Input_A { get; set; } = EventCallback.Empty;
        [Parameter]
        public EventCallback ON_ChangeExit_A { get; set; } = EventCallback.Empty;
        [Parameter]
        public EventCallback<KeyboardEventArgs> ON_KeyDown_A { get; set; } = EventCallback<KeyboardEventArgs>.Empty;
        [Parameter]
        public EventCallback<MouseEventArgs>    ON_MouseDown_A { get; set; } = EventCallback<MouseEventArgs>.Empty;
        [Parameter]
        public EventCallback<MouseEventArgs>    ON_MouseUp_A { get; set; } = EventCallback<MouseEventArgs>.Empty;
        [Parameter]
        public EventCallback ON_Focus_A { get; set; } = EventCallback.Empty;
        [Parameter]
        public EventCallback ON_Blur_A { get; set; } = EventCallback.Empty;
        /// <summary>
        /// Receives a flag (false from SetText, true from ValidateInput) and the current text, and
        /// returns validity and the message to show through out parameters.
        /// </summary>
        [Parameter]
        public InputValidationCallback_Text InputValidationCallback { get; set; } = null;
        [Parameter]
        public string InitialErrorMessage { get; set; } = null;

        /// <summary>
        /// Collects attributes passed to the component that match no declared parameter.
        /// </summary>
        [Parameter(CaptureUnmatchedValues = true)]
        public Dictionary<string, object> Attributes { get; set; }

        private AResetControl _OuterResetControl = null;
        /// <summary>
        /// Keeps ownership in step: the outgoing control loses its Owner and the incoming one gets
        /// this box. Reassigning the same control clears its Owner and then sets it back.
        /// </summary>
        public AResetControl OuterResetControl
        {
            get { return _OuterResetControl; }
            set
            {
                if (_OuterResetControl != null)
                {
                    _OuterResetControl.Owner = null;
                }

                _OuterResetControl = value;

                if (_OuterResetControl != null)
                {
                    _OuterResetControl.Owner = this;
                }
            }
        }

        private string _Text = null;
        /// <summary>
        /// The setter passes false, so assigning Text neither runs the validation callback nor
        /// touches the error frame.
        /// </summary>
        public string Text
        {
            get { return _Text; }
            set { SetText(value, false); }
        }
        public bool HasText
        {
            // Null and the empty string both count as no text.
            get { return !string.IsNullOrEmpty(Text); }
        }

        /// <summary>
        /// Reads null when there is no error; assigning null or "" clears the error, and any other
        /// value becomes the frame's message.
        /// </summary>
        public string ErrorMessage
        {
            get
            {
                return (HasError ? ErrorFrame.Message : null);
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    ResetError();
                }
                else
                {
                    SetError(value);
                }
            }
        }

        public bool HasError
        {
            // False while no error frame is attached, whatever message was passed to SetError.
            get
            {
                return
                    ErrorFrame != null &&
                    ErrorFrame.HasError;
            }
        }


        // public implementation

        public bool SetText(string text, bool validateInputOnChange = true)
        {
            // Ordinal equality, so null and "" differ: setting "" over null counts as a change and
            // fires the handlers.
            var changed = (_Text != text);
            if (changed)
            {
                _Text = text;

                ON_SetText?.Invoke();
                // The returned task is not awaited, so SetText returns before an asynchronous
                // handler finishes.
                ON_SetText_A.InvokeAsync();

                if (validateInputOnChange)
                {
                    if (InputValidationCallback != null)
                    {
                        // With validation requested, the callback's verdict replaces whatever
                        // error was shown before.
                        InputValidationCallback(
                            false,
                            _Text,
                            out var isValidInput,
                            out var effectiveErrorMessage);

                        if (isValidInput)
                        {
                            ResetError();
                        }
                        else
                        {
                            SetError(effectiveErrorMessage);
                        }
                    }
                    else
                    {
                        //--------------------------------------------------------------------------
                        // If we don't clear any error set previously,
                        // programmatically setting text through the Text property
                        // may introduce inconsistency between error frame value and text value.
                        ResetError();
                        //--------------------------------------------------------------------------
                    }
                }
                else
                {
                    // Do nothing.
                }
            }
            else
            {
                // Do nothing.
            }
            // False means nothing happened: no handlers fired and no validation ran.
            return changed;
        }

        public void Clear(bool validateInputOnChange = true)
        {
            // Sets null rather than "", which TextValue still renders as an empty input.
            SetText(null, validateInputOnChange);
        }

        public void SetError(string message)
        {
            // Does nothing while ErrorFrame is unset, so early errors are lost rather than queued.
            ErrorFrame?.SetError(message);
        }

        public void ResetError()
        {
            ErrorFrame?.ResetError();
        }

        /// <summary>
        /// Without a callback every text counts as valid and any existing error is cleared. The
        /// blur handler below calls this.
        /// </summary>
        public bool ValidateInput()
        {
            if (InputValidationCallback == null)
            {
                ResetError();
                return true;
            }

            InputValidationCallback(
                true,
                _Text,
                out var isValidInput,
                out var effectiveErrorMessage);

            if (isValidInput)
            {
                ResetError();
            }
            else
            {
                SetError(effectiveErrorMessage);
            }

            return isValidInput;
        }

        /// <summary>
        /// These wrappers only forward to the Interop_ methods and return their success flag.
        /// </summary>
        public bool Focus()
        {
            var result = Interop_Focus();
            return result;
        }

        public bool DeferredFocus()
        {
            var result = Interop_DeferredFocus();
            return result;
        }

        public bool DeferredFocus(int milliseconds)
        {
            var result = Interop_DeferredFocus(milliseconds);
            return result;
        }

        public bool Select()
        {
            var result = Interop_Select();
            return result;
        }

        /// <summary>
        /// Maps null to "" so the rendered input never receives a null value.
        /// </summary>
        protected string TextValue => (_Text == null ? "" : _Text);

        protected string InputElement_EDClass => (Enabled ? "" : DisabledClass);
        protected string ResetControlStyle => "vertical-align:text-bottom;";

        /// <summary>
        /// The ! operator performs no runtime check, so this still yields null while ErrorFrame is
        /// unset.
        /// </summary>
        protected AErrorFrame ErrorFrameNN => ErrorFrame!;

        protected override void OnInitialized()
        {
            base.OnInitialized();
        }

        protected override void OnAfterRender(bool firstRender)
        {
            base.OnAfterRender(firstRender);
        }

        /// <summary>
        /// Seeds _Text directly instead of through SetText, so the initial text fires no change
        /// handlers and runs no validation. The initial error message reaches the frame only if
        /// ErrorFrame is already set at this point.
        /// </summary>
        protected override void On_FirstParametersSet()
        {
            base.On_FirstParametersSet();

            _Text = InitialText;
            if (ErrorFrame != null)
            {
                ErrorFrame.InitialMessage = InitialErrorMessage;
            }
        }

        /// <summary>
        /// Assigning null through the property, not the field, runs the setter that clears the
        /// outer control's Owner before the base disposal.
        /// </summary>
        protected override void OnDispose()
        {
            ErrorFrame = null;

            OuterResetControl = null;

            base.OnDispose();
        }

        public override bool IsEnabled => Enabled;
        public override ElementReference? MainElement => InputElement;
        public override ElementReference? AdditionalElement => ResetControl?.Interop_ControlElement;
        public override string Interop_ErrorMessage => ErrorMessage;
        public override AResetControl Interop_OuterResetControl { get => OuterResetControl; set => OuterResetControl = value; }

        /// <summary>
        /// Any exception from the JavaScript call is caught and reported as false, as is a missing
        /// element.
        /// </summary>
        public override bool Interop_Focus()
        {
            bool result = false;
            try
            {
                if (InputElement.HasValue)
                {
                    result = InputElement.Value.Renlalia_InputElement_Focus(Jsr);
                }
                else
                {
                    result = false;
                }
            }
            catch (Exception exc)
            {
                result = false;
            }

            return result;
        }

        public override bool Interop_DeferredFocus()
        {
            // "== true" turns the null from a missing element into false.
            bool result = InputElement?.Renlalia_SetFocusDeferred(Jsr) == true;
            return result;
        }

        public override bool Interop_Reset()
        {
            // Reset is delegated to the inner reset control; false when there is none.
            var result = ResetControl?.Interop_Reset_ViaOuter() == true;
            return result;
        }

        /// <summary>
        /// Called from JavaScript with the instance's unique id; unknown ids, for example from an
        /// already disposed box, are ignored. The input's text is pulled into the instance before
        /// the change is reported.
        /// </summary>
        [JSInvokable]
        public static void wasm_AEditBox_OnChange(string uniqueId)
        {
            if (GlobalStateDictionary<AEditBox>.NativeDict.TryGetValue(uniqueId, out var instance))
            {
                instance.InputElement?.Renlalia_SetTextFromInput(instance.Jsr);
                instance.JsInteropReportsChanged(true);
            }
            else
            {
                // Do nothing.
            }
        }

        [JSInvokable]
        public static void wasm_AEditBox_OnBlur(string uniqueId)
        {
            if (GlobalStateDictionary<AEditBox>.NativeDict.TryGetValue(uniqueId, out var instance))
            {
                // "Blur" is not a synthetic HTML DOM event, does not propagate and is not caught by @onblur.
                // Therefore, this function will be a somewhat "hidden" hook for the "blur" event.
                // Edit box will handle the validation in ValidateInput() method.
                //
                // Consequent update of the conntainer HTML class for DOM rendering is handled not in this, but in other
                // interop method, emitted by objects observing the FocusedDescendantChangeCallback event,
                // e.g. error frame.

                instance.ValidateInput();

                // Fires after ValidateInput, so blur handlers see the updated error state.
                instance.ON_Blur?.Invoke();
                instance.ON_Blur_A.InvokeAsync();
            }
            else
            {
                // Do nothing.
            }
        }
    }
}
