/*
 * Reset button that clears an edit box's content or a drop-down list's selection, whichever is
 * held in Target. ResetSign picks the markup: the NUL character renders a bare anchor around
 * ChildContent, and any other character renders a div holding an AIconButton that shows that
 * character. In the icon form a click calls Click, which hands ON_Click and Interop_Click to
 * TryJSControl. Interop_Click then resets Target according to TargetType. The element rendered by
 * either form is stored in the inherited _element slot through HRefElement.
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
    public class AResetControl : AComponent
    {
        /// <summary>
        /// Used as the width value in the icon form's style attribute whenever Width is null.
        /// </summary>
        public static string DefaultContainerStyle = "width: 20px; align-items: center;";

        public static char DefaultResetSign = '\u274C';

        /// <summary>
        /// Render captures write this property, so the inherited _element holds the element
        /// captured by whichever form rendered last.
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

        [Parameter]
        public char ResetSign { get; set; } = DefaultResetSign;

        /// <summary>
        /// Only EditBox makes Interop_Click expect an AEditBox. Every other value expects an
        /// ADropDownList.
        /// </summary>
        [Parameter]
        public ResetControlTarget TargetType { get; set; } = ResetControlTarget.EditBox;

        /// <summary>
        /// When false, the anchor loses its href and its mousedown suppression, and the icon button
        /// receives IsEnabled false.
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
        /// Attributes that no parameter matches are collected here and spread onto the root element
        /// of either form.
        /// </summary>
        [Parameter(CaptureUnmatchedValues = true)]
        public Dictionary<string, object> Attributes { get; set; } = new();

        /// <summary>
        /// This is not a [Parameter], so code must assign it before a click. While it is null,
        /// Interop_Click returns false.
        /// </summary>
        public AComponent Target { get; set; }

        #region internals ------------------------------------------------------
        /// <summary>
        /// The icon button's OnClick calls this and discards the returned value.
        /// </summary>
        public bool Click() => TryJSControl(ON_Click, Interop_Click);

        /// <summary>
        /// Dedicated for the AMenuItemButton to control click action. Please do not abuse...
        /// </summary>
        public bool IsDropDownListTargeted => TargetType is ResetControlTarget.DropDownList;

        public bool IsEditBoxTargeted => TargetType == ResetControlTarget.EditBox;

        /// <summary>
        /// Example: with Id "reset1", the icon button gets the class "reset1.ED".
        /// </summary>
        protected string HRefElement_EDClass => $"{Id}.ED";

        protected string DefaultHRef => "javascript:void(0);";

        /// <summary>
        /// Only the anchor form uses this, and only when Title is null. Example: an EditBox target
        /// whose edit box has HTML format gets the reset-to-default text. An edit box with any
        /// other format, or a Target that is not an AEditBox, gets the reset-to-empty text.
        /// </summary>
        protected string DefaultTitle => TargetType switch
        {
            ResetControlTarget.DropDownList => "Click to reset the selection, so no item is selected.",
            ResetControlTarget.EditBox => Target is AEditBox editBox
            && editBox.DataFormat is ADataFormat.XML
            or ADataFormat.HTML

                    ? "Click to reset the data to default."

                    : "Click to reset the input to empty.",

            _ => "n.a.",
        };
        #endregion internals ---------------------------------------------------

        public override bool Interop_Click() // This has to be public to be seen from Javascript.
        {
            // Any TargetType other than EditBox is handled as a drop-down list; a Target of
            // the wrong type returns false without resetting.
            return IsEditBoxTargeted
                ? Target is AEditBox editBox && editBox.Reset() // Resets the content to empty or the default (XML or HTML).
                : Target is ADropDownList dropDownList && dropDownList.Reset(); // Resets selection state so that nothing is selected.
        }

        #region override methods -----------------------------------------------
        /// <summary>
        /// The icon form returns null here, even though HRefElement still receives the icon
        /// button's main element.
        /// </summary>
        public override ElementReference? MainElement =>
            ResetSign switch
            {
                '\u0000' => HRefElement,
                _ => null,
            };
        #endregion override methods --------------------------------------------

        /// <summary>
        /// Sequence numbers are constants, 0 to 9 for the anchor and 10 to 22 for the icon form, so
        /// the render diff can match frames across renders. They must stay unique and unchanged.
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
                        // When disabled the href is null, so the renderer leaves it out. When
                        // enabled and HRef is null, DefaultHRef is used.
                        __builder.AddAttribute(4, "href", Enabled ? HRef ?? DefaultHRef : null);
                        __builder.AddAttribute(5, "title", Title ?? DefaultTitle);
                        // Suppresses the browser's default mousedown action, such as moving focus,
                        // but only while enabled.
                        __builder.AddEventPreventDefaultAttribute(6, "onmousedown", Enabled);
                        // These are added after the explicit attributes, so a captured attribute
                        // with the same name takes precedence.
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
                            __builder3.AddContent(0, $"{ResetSign}");
                            }
                            ;
                            __builder2.AddContent(0, __childContent_0());
                        }
                        ));
                        __builder.AddAttribute(18, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Click()));
                        __builder.AddAttribute(19, "IsEnabled", Enabled);
                        // The async callbacks are forwarded to the button's own ON_Click and
                        // ON_Focus parameters.
                        __builder.AddAttribute(20, "ON_Click", EventCallback.Factory.Create<MouseEventArgs>(this, ON_Click_A));
                        __builder.AddAttribute(21, "ON_Focus", EventCallback.Factory.Create<FocusEventArgs>(this, ON_Focus_A));
                        // Stores the icon button's main element, if any, in the element slot.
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
