/*
 * Renders one div that takes the unmatched attributes, switches its class on HasError, captures
 * FrameDivElement and holds ChildContent. Rendering errors go to
 * UComponentBase.ProcessRenderingError.
 */
#pragma warning disable 1591

namespace BookRegistry.Client.Shared
{
    public partial class AErrorFrame : AComponent
    {
        #pragma warning disable 1998
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
        try {
            __builder.OpenElement(0, "div");
            __builder.AddMultipleAttributes(1, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(Attributes));
            // Evaluated on every render, so after the Message setter calls StateHasChanged the
            // class matches the new message.
            __builder.AddAttribute(2, "class", HasError ?"a_error_frame_WithErrorDIV" :"a_error_frame_WithoutErrorDIV");
            __builder.AddElementReferenceCapture(3, (__value) => { FrameDivElement = __value; });
            __builder.AddContent(4, ChildContent);
            __builder.CloseElement();
        }
        catch(System.Exception __writemodularinterfaceex){ TELRENEX.UComponentBase.ProcessRenderingError(GetType(), __writemodularinterfaceex, true); }}
        #pragma warning restore 1998
    }
}
#pragma warning restore 1591
