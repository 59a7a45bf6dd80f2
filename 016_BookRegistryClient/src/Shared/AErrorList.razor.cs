/*
 * Keeps a list of error messages for display as a table, with CSS class names that callers can
 * override, and joins them into one string when needed. Every change replaces the list reference
 * and calls FillRenderData so the component re-renders. A null list and an empty list both count
 * as no errors; the ErrorMessages setter turns an empty list into null through Clear, while
 * SetErrorMessages keeps it as passed.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Microsoft.AspNetCore.Components;

using CommonHelpers.WASM;

namespace BookRegistry.Client.Shared
{
    public partial class AErrorList : AComponent
    {
        /// <summary>
        /// Static default read by the PointerSign initializer, so changing it affects lists created
        /// afterwards.
        /// </summary>
        public     static string DefaultPointerSign = "⇒";

        public ElementReference? HRefElement { get; protected set; }

        [Parameter]
        public string ContainerId { get; set; }
        [Parameter]
        public string ContainerClasses { get; set; }
        [Parameter]
        public string ContainerStyle { get; set; }

        [Parameter]
        public string TableClasses { get; set; } = null;
        [Parameter]
        public string TableStyle { get; set; } = null;
        [Parameter]
        public string PointerTDClasses { get; set; } = null;
        [Parameter]
        public string PointerTDStyle { get; set; } = null;
        [Parameter]
        public string PointerSpanClasses { get; set; } = null;
        [Parameter]
        public string PointerSpanStyle { get; set; } = null;
        [Parameter]
        public string MessageTDClasses { get; set; } = null;
        [Parameter]
        public string MessageTDStyle { get; set; } = null;
        [Parameter]
        public string MessageDivClasses { get; set; } = null;
        [Parameter]
        public string MessageDivStyle { get; set; } = null;

        /// <summary>
        /// Each Override value, when non-null, replaces the built-in class name returned by the
        /// matching BaseClasses property below.
        /// </summary>
        [Parameter]
        public string OverrideTableClasses { get; set; } = null;
        [Parameter]
        public string OverridePointerTDClasses { get; set; } = null;
        [Parameter]
        public string OverridePointerSpanClasses { get; set; } = null;
        [Parameter]
        public string OverrideMessageTDClasses { get; set; } = null;
        [Parameter]
        public string OverrideMessageDivClasses { get; set; } = null;
        [Parameter]
        public string OverrideSpanClasses { get; set; } = null;

        [Parameter]
        public string PointerSign { get; set; } = DefaultPointerSign;

        [Parameter(CaptureUnmatchedValues = true)]
        public Dictionary<string, object> Attributes { get; set; }

        public string TableBaseClasses => (OverrideTableClasses != null ? OverrideTableClasses : "HAF_Shared_ErrorList");
        public string PointerTDBaseClasses => (OverridePointerTDClasses != null ? OverridePointerTDClasses : "HAF_Shared_ErrorList_Row_Pointer_TD");
        public string PointerSpanBaseClasses => (OverridePointerSpanClasses != null ? OverridePointerSpanClasses : "HAF_Shared_ErrorList_Row_Pointer_Span");
        public string MessageTDBaseClasses => (OverrideMessageTDClasses != null ? OverrideMessageTDClasses : "HAF_Shared_ErrorList_Row_Message_TD");
        public string MessageDivBaseClasses => (OverrideMessageDivClasses != null ? OverrideMessageDivClasses : "HAF_Shared_ErrorList_Row_Message_Div");

        /// <summary>
        /// A null list gives a null Count, and the lifted comparison with null is false, so no list
        /// means no errors.
        /// </summary>
        public bool HasErrors => ErrorMessages?.Count > 0;

        public int ErrorCount => (ErrorMessages != null ? ErrorMessages.Count : 0);

        private IReadOnlyList<string> _ErrorMessages = null;
        public IReadOnlyList<string> ErrorMessages
        {
            get { return _ErrorMessages; }
            set
            {
                // An empty list goes to Clear, so the getter then returns null rather than the
                // empty list.
                if (value?.Count > 0)
                {
                    SetErrorMessages(value);
                }
                else
                {
                    Clear();
                }
            }
        }

        public string FirstErrorMessage => (ErrorCount > 0 ? _ErrorMessages![0] : null);

        /// <summary>
        /// Returns "" rather than null when there are no messages.
        /// </summary>
        [HStrictResult]
        public string AggregatedMessageNN => GetAggregatedMessage();

        public string GetAggregatedMessage()
        {
            return GetAggregatedMessage(true);
        }

        /// <summary>
        /// A single message comes back unchanged. For ["a", "b"], separated items give "a", a
        /// newline, "b" and a trailing newline from AppendLine; otherwise the result is "a b".
        /// </summary>
        public string GetAggregatedMessage(bool separateItems)
        {
            string result = null;
            switch (ErrorCount)
            {
                case 0:
                    result = "";
                    break;
                    
                case 1:
                    result = _ErrorMessages![0];
                    break;
                    
                default:
                    if (separateItems)
                    {
                        var stringBuilder = new StringBuilder();
                        foreach (var message in _ErrorMessages!)
                        {
                            stringBuilder.AppendLine(message);
                        }
                        result = stringBuilder.ToString();
                    }
                    else
                    {
                        result = string.Join(' ', _ErrorMessages!);
                    }
                    break;
            }
            return result!;
        }

        public void Clear()
        {
            _ErrorMessages = null;
            FillRenderData();
        }

        public bool SetErrorMessages(IReadOnlyList<string> errorMessages)
        {
            // Stores the caller's reference, so later changes to a mutable list show up at the
            // next render.
            _ErrorMessages = errorMessages;
            FillRenderData();
            return HasErrors;
        }

        public bool SetErrorMessagesFrom(IEnumerable<string> errorMessages)
        {
            // ToArray takes a snapshot of the sequence; a null sequence throws.
            _ErrorMessages = errorMessages.ToArray();
            FillRenderData();
            return HasErrors;
        }

        public bool SetError(string errorMessage)
        {
            // Even a null message makes a one-item list, so HasErrors becomes true.
            return SetErrorMessages(new string[] { errorMessage });
        }

        /// <summary>
        /// Returns the previous separated aggregate ("" when there was none) and then replaces the
        /// whole list with the single message.
        /// </summary>
        public string SetSingleMessage(string errorMessage)
        {
            var prevValue = GetAggregatedMessage();
            SetError(errorMessage);
            return prevValue;
        }
    }
}
