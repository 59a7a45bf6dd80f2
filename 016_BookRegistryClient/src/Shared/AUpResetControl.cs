/*
 * Reset button that targets only a drop-down list. Interop_Click resets Target when it is an
 * ADropDownList and returns false otherwise. Rendering mirrors AResetControl: the NUL sign
 * produces a bare anchor around ChildContent, and any other sign produces a div holding an
 * AIconButton that shows that character. A click on that button runs Click through TryJSControl.
 * The rendered element is stored in the inherited _element slot through HRefElement.
 */
using TELRENEX;
using TELRENEX.Helpers;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using System;
using System.Collections.Generic;
using Browser = CommonHelpers.WASM.WASMBrowserHelper;

namespace BookRegistry.Client.Shared
{
    public class AUpResetControl : AComponent
    {
        /// <summary>
        /// Becomes the width value in the icon form's style when Width is null.
        /// </summary>
        public static string DefaultContainerStyle = "width: 20px; align-items: center;";

        public static char DefaultResetSign = '\u274C';

        /// <summary>
        /// Written by the render captures of both forms.
        /// </summary>
        public ElementReference? HRefElement
        {
            get => _element;
            protected set
            {
#pragma warning disable BL0005 // Component parameter should not be set outside of its component.
                _element = value;
#pragma warning restore BL0005 // Component parameter should not be set outside of its component.
            }
        }
        [Parameter]
        public string HRefId { get; set; }

        [Parameter]
        public string HRefClasses { get; set; }

        [Parameter]
        public string HRefStyle { get; set; }

        [Parameter]
        public string HRef { get; set; }

        [Parameter]
        public string Title { get; set; }

        /// <summary>
        /// NUL selects the anchor form, both for rendering and for MainElement.
        /// </summary>
        [Parameter]
        public char ResetSign { get; set; } = DefaultResetSign;

        /// <summary>
        /// False drops the href and the mousedown suppression, and disables the icon button.
        /// </summary>
        [Parameter]
        public bool Enabled { get; set; } = true;

        [Parameter]
        public Action ON_Click { get; set; }

        [Parameter]
        public Action ON_Focus { get; set; }

        [Parameter]
        public EventCallback ON_Click_A { get; set; }

        [Parameter]
        public EventCallback ON_Focus_A { get; set; }

        /// <summary>
        /// Unmatched attributes are spread onto the root element after the explicit ones, so they
        /// win on same names.
        /// </summary>
        [Parameter(CaptureUnmatchedValues = true)]
        public Dictionary<string, object> Attributes { get; set; } = new();

        /// <summary>
        /// This is not a [Parameter], so assign it from code. Anything but an ADropDownList,
        /// including null, makes a click return false.
        /// </summary>
        public AComponent Target { get; set; }

        #region internals ------------------------------------------------------
        /// <summary>
        /// Called by the icon button's OnClick, which discards the result.
        /// </summary>
        public bool Click() => TryJSControl(ON_Click, Interop_Click);

        /// <summary>
        /// Dedicated for the AMenuItemButton to control click action. Please do not abuse...
        /// </summary>
        public bool IsDropDownListTargeted => true;

        /// <summary>
        /// Example: Id "pick1" gives the icon button the class "pick1.ED".
        /// </summary>
        protected string HRefElement_EDClass => $"{Id}.ED";

        protected string DefaultHRef => "javascript:void(0);";

        /// <summary>
        /// Every branch yields "n.a.", so an anchor without a Title shows that text.
        /// </summary>
        protected string DefaultTitle => true switch
        {
            _ => true switch
            {
                _ => "n.a.",
            },
#pragma warning restore
        };
        #endregion internals ---------------------------------------------------

        public override bool Interop_Click() // This has to be public to be seen from Javascript.
        {
            if ( Target is ADropDownList dropDownList )
            {
                return dropDownList.Reset();
            }
            else
            {
                return false;
            }
        }

        #region override methods -----------------------------------------------
        /// <summary>
        /// Only the anchor form exposes its element here; the icon form gives null.
        /// </summary>
        public override ElementReference? MainElement =>
            ResetSign switch
            {
                '\u0000' => HRefElement,
                _ => null,
            };
        #endregion override methods --------------------------------------------

        /// <summary>
        /// Constant sequence numbers, 0 to 9 and 10 to 22, let the diff tell the two forms apart.
        /// Keep them unique and stable.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
#pragma warning disable format
            switch (ResetSign)
            {
                case '\u0000':
                    {
                        __builder.OpenElement(0, "a");
                        __builder.AddAttribute(1, "id", HRefId);
                        __builder.AddAttribute(2, "class", HRefClasses);
                        __builder.AddAttribute(3, "style", HRefStyle);
                        // When disabled the href is null and is not rendered. An enabled anchor
                        // without HRef uses DefaultHRef.
                        __builder.AddAttribute(4, "href", Enabled ? HRef ?? DefaultHRef : null);
                        __builder.AddAttribute(5, "title", Title ?? DefaultTitle);
                        // Default handling of mousedown, such as a focus change, is suppressed
                        // only while the control is enabled.
                        __builder.AddEventPreventDefaultAttribute(6, "onmousedown", Enabled);
                        __builder.AddMultipleAttributes(7, Extensions.GetUnDictionarizedUNKOTs(Attributes));
                        __builder.AddContent(8, ChildContent);
                        __builder.AddElementReferenceCapture(9, __value => HRefElement = __value);
                        __builder.CloseElement();
                        break;
                    }
                default:
                    {
                        __builder.OpenElement(10, "div");
                        __builder.AddAttribute(11, "id", Id);
                        __builder.AddAttribute(12, "class", "AControl AComponent AResetControl");
                        __builder.AddAttribute(13, "style", $"width: {Width?.EDCssPropertyValue ?? DefaultContainerStyle};");
                        __builder.AddMultipleAttributes(14, Extensions.GetUnDictionarizedUNKOTs(Attributes));
                        __builder.OpenComponent<AIconButton>(15);
                        __builder.AddAttribute(16, "Class", HRefElement_EDClass);
                        __builder.AddAttribute(17, "ChildContent", (RenderFragment)(__builder2 =>
                        {
                            RenderFragment __childContent_0() => __builder3 =>
                            {
                            // Renders the sign character as the button text.
                            __builder3.AddContent(0, $"{ResetSign}");
                            }
                            ;
                            __builder2.AddContent(0, __childContent_0());
                        }
                        ));
                        __builder.AddAttribute(18, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Click()));
                        __builder.AddAttribute(19, "IsEnabled", Enabled);
                        // ON_Click_A and ON_Focus_A reach the button as its ON_Click and ON_Focus
                        // callbacks.
                        __builder.AddAttribute(20, "ON_Click", EventCallback.Factory.Create<MouseEventArgs>(this, ON_Click_A));
                        __builder.AddAttribute(21, "ON_Focus", EventCallback.Factory.Create<FocusEventArgs>(this, ON_Focus_A));
                        __builder.AddComponentReferenceCapture(22, (__value) => { HRefElement = (__value as AComponent)?.MainElement; });
                        __builder.CloseComponent();
#pragma warning restore format
                        __builder.CloseElement();
                        break;
                    }
            }
        }
    }
}
