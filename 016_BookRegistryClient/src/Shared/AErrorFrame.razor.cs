/*
 * Holds at most one error message around its child content and calls FillRenderData after every
 * change so the frame re-renders. Null and the empty string both count as no error.
 */
using System;
using System.Collections.Generic;

using Microsoft.AspNetCore.Components;

namespace BookRegistry.Client.Shared
{
    public partial class AErrorFrame : AComponent
    {
        public ElementReference? FrameDivElement { get; protected set; }

        [Parameter]
        public RenderFragment ChildContent { get; set; }
        [Parameter]
        public string InitialMessage { get; set; } = null;
        [Parameter]
        public Action ON_SetMessage { get; set; } = null;

        [Parameter(CaptureUnmatchedValues = true)]
        public Dictionary<string, object> Attributes { get; set; }

        private string _Message = null;
        public string Message
        {
            get { return _Message; }
            // Goes through SetError, so assigning null or "" also fires ON_SetMessage yet leaves
            // HasError false.
            set { SetError(value); }
        }
        public bool HasError { get { return !string.IsNullOrEmpty(_Message) ; } }

        public void SetError(string message)
        {
            _Message = message;
            FillRenderData();

            // Only SetError raises this; ResetError and the initial message do not.
            ON_SetMessage?.Invoke();
        }

        public void ResetError()
        {
            _Message = null;

            FillRenderData();
        }

        protected override void On_FirstParametersSet()
        {
            base.On_FirstParametersSet();

            // Bypasses SetError, so the initial message fires no ON_SetMessage.
            _Message = InitialMessage;
            FillRenderData();
        }

        public override ElementReference? MainElement => FrameDivElement;
    }
}
