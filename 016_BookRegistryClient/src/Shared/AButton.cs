/*
 * Blazor button component built on AComponent. Parameters supply content, ids, class and style
 * strings, an enabled flag, and both plain Action and EventCallback handlers for click and focus.
 * Click and Focus hand InvokeCallback a getter for the Action, the EventCallback and a HasDelegate
 * test, while the Interop_ methods act on the rendered element through the JSR_ helpers only once
 * ButtonElement has a value. IsEnabled needs both the Enabled parameter and a defined
 * ButtonElement, so the timed DeferredFocus refuses a button that is disabled or has no element
 * yet. Markup comes from DesignBuildRenderTree.
 */
namespace BookRegistry.Client.Shared
{
    using  System;
    using  System.Collections.Generic;
    using  System.Linq.Expressions;
    using Microsoft.AspNetCore.Components; 
    using Microsoft.AspNetCore.Components.Web;
    using CommonHelpers.WASM;

    public class AButton : AComponent
    {   public                      ElementReference? ButtonElement
                                    {   get;
                                        // Only derived code can assign the button reference;
                                        // IsEnabled, MainElement and every Interop_ method here
                                        // read it as the sign that the element exists.
                                        protected set;
                                    }
        [Parameter]
        public RenderFragment?      ChildContent
                                    { get; set; }

        [Parameter]
        public string?              ID
                                    { get; set; }

        [Parameter]
        public string?              Classes_0
                                    { get; set; }

        [Parameter]
        public string?              Classes
                                    { get; set; }

        [Parameter]
        public string?              Style_0
                                    { get; set; }

        [Parameter]
        public string?              Style
                                    { get; set; }

        [Parameter]
        public string?              Title
                                    { get; set; }

/// <summary>
/// Static and public rather than const, so an assignment here is seen by all AButton instances at
/// once.
/// </summary>
static      public string           DefaultClasses                  = "btn primary";

        [Parameter]
        public string?              AccessKey
                                    { get; set; }

        [Parameter]
        public int?                 TabIndex
                                    { get; set; }

/// <summary>
/// Also a shared static, so changing it affects all AButton instances, not one button.
/// </summary>
static      public string           DefaultStyle                    = "margin-left: 5px; margin-right: 20px; width: 50px;";

        /// <summary>
        /// Defaults to false like any bool parameter, so a button given no Enabled value reports
        /// IsEnabled as false.
        /// </summary>
        [Parameter]
        public bool                 Enabled
                                    { get; set; }

        [Parameter]
        public bool                 Focusable
                                    { get; set; }

        /// <summary>
        /// Click hands both ON_Click and ON_Click_A to InvokeCallback; the Action is passed through
        /// a lambda, so its current value is read at call time.
        /// </summary>
        [Parameter]
        public Action?              ON_Click
                                    { get; set; }

        [Parameter]
        public Action?              ON_Focus
                                    { get; set; }

        [Parameter]
        public EventCallback        ON_Click_A
                                    { get; set; }

        [Parameter]
        public EventCallback        ON_Focus_A
                                    { get; set; }

        /// <summary>
        /// Collects every attribute set on the component that matches no declared parameter; Blazor
        /// allows one such property per component.
        /// </summary>
        [Parameter(CaptureUnmatchedValues = true)]
        public Dictionary<string, object>?  Attributes
                                            { get; set; }


        /// <summary>
        /// Writes a trace line, then returns InvokeCallback's result for the click pair, with a
        /// lambda reporting whether ON_Click_A has a delegate.
        /// </summary>
        public bool                 Click()
                                    {   WriteEventTraceMessage($"{ID}.Input_ONCLICK()  -- ENTRY POINT");
                                        return InvokeCallback(() => ON_Click, ON_Click_A, () => ON_Click_A.HasDelegate);
                                    }

       /// <summary>
       /// Returns false when Focus fails; otherwise calls Click and returns true whatever Click
       /// returned, because of the || true.
       /// </summary>
       public bool                  FocusClick()
                                    {   if(!Focus())
                                            return false;
                                        return Click() || true;
                                    }

        /// <summary>
        /// Mirrors Click for the ON_Focus pair and returns InvokeCallback's result.
        /// </summary>
        public bool                 Focus()
                                    {   WriteEventTraceMessage($"{ID}.Input_ONFOCUS()  -- ENTRY POINT");
                                        return InvokeCallback(() => ON_Focus, ON_Focus_A, () => ON_Focus_A.HasDelegate);
                                    }

        /// <summary>
        /// Goes straight to Interop_DeferredFocus without checking IsEnabled, so here it returns
        /// false only when ButtonElement is unset.
        /// </summary>
        public bool                 DeferredFocus()
                                    {   WriteEventTraceMessage($"{ID}.DeferredFocus() -- ENTRY POINT");
                                        return Interop_DeferredFocus();
                                    }

        /// <summary>
        /// Unlike the parameterless overload, checks IsEnabled first, so a disabled button or one
        /// without ButtonElement returns false; otherwise it starts
        /// Interop_DeferredFocus(milliseconds), discards its result and returns true.
        /// </summary>
        public bool                 DeferredFocus(int milliseconds)
                                    { WriteEventTraceMessage($"{ID}.DeferredFocus() -- ENTRY POINT; Delaying the focusing by {milliseconds} milliseconds");
                                        if(!IsEnabled)
                                            return false;   // General error
                                        _ = Interop_DeferredFocus(milliseconds);
                                        return true;
                                    }

        /// <summary>
        /// When TextExpressionData_ED succeeds its output is wrapped as "[ ... ]"; otherwise the
        /// fixed "[ button ]" text is used.
        /// </summary>
        protected string            ButtonElement_EDClass
                                    => ButtonElement.TextExpressionData_ED(out var ed)?     $"[ {ed} ]"
                                                                                      :     "[ button ]";

        /// <summary>
        /// Both must hold: with Enabled true but ButtonElement not yet set, IsEnabled is still
        /// false.
        /// </summary>
        public override bool        IsEnabled
                                    => Enabled && ButtonElement.IsDefined();

        /// <summary>
        /// The button element itself serves as the main element.
        /// </summary>
        public override ElementReference? 
                                    MainElement
                                    {   get
                                        {   return ButtonElement;
                                        }
                                    }

        /// <summary>
        /// When ButtonElement has a value, discards the result of JSR_FocusElement and returns
        /// true, meaning only that the request was issued; otherwise traces the missing element and
        /// returns false.
        /// </summary>
        public override bool        Interop_Focus()
                                    {   if(ButtonElement.HasData(out var element))
                                        {   _ = JSR_FocusElement(element);
                                            return true;
                                        }

                                        WriteEventTraceMessage($"{ID}.JSRInterop_Focus(): returned false -- Error, [ButtonElement] is not defined");
                                        return false;
                                    }

        /// <summary>
        /// Same pattern, issuing JSR_DeferredElementFocusing for the button.
        /// </summary>
        public override bool        Interop_DeferredFocus()
                                    {   if(ButtonElement.HasData(out var element))
                                        {   _ = JSR_DeferredElementFocusing(element);
                                            return true;
                                        }

                                        WriteEventTraceMessage($"{ID}.JSRInterop_DeferredFocus(): returned false -- Error, [ButtonElement] is not defined");
                                        return false;
                                    }

        /// <summary>
        /// Same pattern with JSR_ClickElement, which acts on the element, whereas Click goes
        /// through InvokeCallback.
        /// </summary>
        public override bool        Interop_Click()
                                    {   if(ButtonElement.HasData(out var element))
                                        {   _ = JSR_ClickElement(element);
                                            return true;
                                        }
            
                                        WriteEventTraceMessage($"{ID}.JSRInterop_Click(): returned false -- Error, [ButtonElement] is not defined");
                                        return false;
                                    }
        /// <summary>
        /// Hands markup building to DesignBuildRenderTree with the "button" kind and a
        /// "[ChildContent]" placeholder text.
        /// </summary>
        protected override void     BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
                                    {   DesignBuildRenderTree(__builder, "button", "[ChildContent]");
                                    }
    }
}
