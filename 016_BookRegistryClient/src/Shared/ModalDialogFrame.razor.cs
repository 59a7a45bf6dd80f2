/*
 * Dialog frame component whose IsOpen is the negation of its inherited IsClosed.
 */
using TELRENEX;
using Microsoft.AspNetCore.Components;

namespace BookRegistry.Client.Shared
{
    public class ModalDialogFrame : AComponent
    {
        [Parameter]
        public RenderFragment ChildContent { get; set; }


        public bool IsOpen => !IsClosed;
    }
}
