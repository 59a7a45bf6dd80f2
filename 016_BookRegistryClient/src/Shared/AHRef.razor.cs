/*
 * Wraps a link element whose click and focus can be triggered from code through JavaScript interop
 * on its element reference. Parameters cover id, target, styling, tab order and enabled state, and
 * events come in both Action and EventCallback form. The public Click, Focus and DeferredFocus
 * methods forward to the Interop_ overrides, which report false when the element reference is
 * unset.
 */
using System;
using System.Collections.Generic;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;

namespace BookRegistry.Client.Shared
{
    public partial class AHRef : AComponent
    {
        /// <summary>
        /// Nullable; every interop method below treats a missing element as failure.
        /// </summary>
        public ElementReference? HRefElement { get; protected set; }

        [Parameter]
        public RenderFragment ChildContent { get; set; }
        [Parameter]
        public string ID { get; set; } = null;
        [Parameter]
        public string HRef { get; set; } = null;
        [Parameter]
        public string Classes { get; set; } = null;
        [Parameter]
        public string Style { get; set; } = null;
        [Parameter]
        public string Title { get; set; } = null;
        [Parameter]
        public string AccessKey { get; set; } = null;
        [Parameter]
        public int? TabIndex { get; set; } = null;
        [Parameter]
        public bool Enabled { get; set; } = true;
        [Parameter]
        public bool Focusable { get; set; } = false;
        [Parameter]
        public bool NavigateAuto { get; set; } = true;
        [Parameter]
        public Action ON_Click { get; set; } = null;
        [Parameter]
        public Action ON_Focus { get; set; } = null;
        [Parameter]
        public EventCallback ON_Click_A { get; set; } = EventCallback.Empty;
        [Parameter]
        public EventCallback ON_Focus_A { get; set; } = EventCallback.Empty;

        [Parameter(CaptureUnmatchedValues = true)]
        public Dictionary<string, object> Attributes { get; set; }

        /// <summary>
        /// Simulates a click through interop and returns whether the call succeeded.
        /// </summary>
        public bool Click()
        {
            var result = Interop_Click();
            return result;
        }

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

        /// <summary>
        /// Adds the inherited DisabledClass only when the link is disabled.
        /// </summary>
        protected string HRefElement_EDClass => (Enabled ? "" : DisabledClass);

        public override bool IsEnabled => Enabled;
        public override ElementReference? MainElement => HRefElement;

        // Interop_Reset is not implemented.

        public override bool Interop_Focus()
        {
            bool result = false;
            try
            {
                if (HRefElement.HasValue)
                {
                    // Uses the same focus helper as the edit box's input, applied to the link
                    // element.
                    result = HRefElement.Value.Renlalia_InputElement_Focus(Jsr);
                }
                else
                {
                    result = false;
                }
            }
            catch (Exception exc)
            {
                // Any exception from the JavaScript call is swallowed and reported as false.
                result = false;
            }

            return result;
        }

        public override bool Interop_DeferredFocus()
        {
            // "== true" turns the null from a missing element into false.
            bool result = HRefElement?.Renlalia_SetFocusDeferred(Jsr) == true;
            return result;
        }

        public override bool Interop_Click()
        {
            // False both when the element is unset and when the helper reports failure.
            var result = HRefElement?.Renlalia_InputElement_Click(Jsr) == true;
            return result;
        }
    }
}
