/*
 * Dialog frame that accepts child content; its IsOpen negates the inherited IsClosed.
 */
using TELRENEX;
using Microsoft.AspNetCore.Components;

namespace BookRegistry.Client.Shared
{
    public class ServiceDialogFrame : AComponent
    {
        [Parameter]
        public RenderFragment ChildContent { get; set; }


        public bool IsOpen => !IsClosed;
    }
}
