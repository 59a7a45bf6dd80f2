/*
 * Builds the editor's markup: a container div holding a one-row table. The input sits inside an
 * AErrorFrame in the first cell; unless ResetPresence is None, an AResetControl fills a second
 * cell. References to the input, error frame and reset control are captured as the tree is built,
 * filling InputElement, ErrorFrame and ResetControl for the code-behind. An exception while
 * building is passed to UComponentBase.ProcessRenderingError instead of propagating.
 */
#pragma warning disable 1591

namespace BookRegistry.Client.Shared
{
    public partial class AEditBox : AComponent
    {
        #pragma warning disable 1998
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
        try {
            __builder.OpenElement(0, "div");
            // Unmatched parameters are spread onto the div first, so the explicit id, class and
            // style that follow take precedence over them.
            __builder.AddMultipleAttributes(1, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(Attributes));
            __builder.AddAttribute(2, "id", ContainerId);
            __builder.AddAttribute(3, "class", ContainerClasses);
            // The two values are joined with "; " even when one is null; both null gives "; ".
            __builder.AddAttribute(4, "style", "" + (ContainerStyle_0) + "" + ("; ") + "" + (ContainerStyle) + "");
            __builder.OpenElement(5, "table");
            __builder.AddAttribute(6, "class", "a_editbox_LayoutTABLE");
            __builder.OpenElement(7, "tbody");
            __builder.OpenElement(8, "tr");
            __builder.OpenElement(9, "td");
            __builder.AddAttribute(10, "class", "a_editbox_InputTD");
            __builder.OpenComponent<AErrorFrame>(11);
            __builder.AddAttribute(12, "InitialMessage", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(InitialErrorMessage));
            __builder.AddAttribute(13, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                __builder2.OpenElement(14, "input");
                __builder2.AddAttribute(15, "id", InputId);
                __builder2.AddAttribute(16, "type", IsPasswordEditor? "password": "text");
                // The enabled or disabled marker class comes first, followed by the two class
                // parameters, separated by spaces.
                __builder2.AddAttribute(17, "class", "" + (InputElement_EDClass) + "" + (" ") + "" + (InputClasses_0) + "" + (" ") + "" + (InputClasses) + "");
                __builder2.AddAttribute(18, "style", "" + (InputStyle_0) + "" + ("; ") + "" + (InputStyle) + "");
                __builder2.AddAttribute(19, "tabindex", TabIndex);
                // A set error message replaces Title as the tooltip.
                __builder2.AddAttribute(20, "title", ErrorMessage ?? Title);
                __builder2.AddAttribute(21, "accesskey", AccessKey);
                __builder2.AddAttribute(22, "placeholder", Placeholder);
                // Null drops the attribute, so only a disabled editor carries disabled="true".
                __builder2.AddAttribute(23, "disabled", Enabled ?null :"true");
                // Change and blur go through inline script that queues the call with setTimeout
                // and reaches the static JSInvokable methods by UniqueId. Input, key, mouse and
                // focus events use ordinary Blazor callbacks.
                __builder2.AddAttribute(24, "onchange", "setTimeout(()=>{ WASM.Invoke_1('wasm_AEditBox_OnChange','" + (UniqueId) + "') })");
                __builder2.AddAttribute(25, "onblur", "setTimeout(()=>{ WASM.Invoke_1('wasm_AEditBox_OnBlur','" + (UniqueId) + "') })");
                __builder2.AddAttribute(26, "oninput", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, InputElement_OnInput));
                __builder2.AddAttribute(27, "onkeydown", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.KeyboardEventArgs>(this, InputElement_OnKeyDown));
                __builder2.AddAttribute(28, "onmousedown", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, InputElement_OnMouseDown));
                __builder2.AddAttribute(29, "onmouseup", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, InputElement_OnMouseUp));
                __builder2.AddAttribute(30, "onfocus", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.FocusEventArgs>(this, InputElement_OnFocus));
                // One-way: the cached text is written back on each render, and user edits reach
                // the code only through handlers that read the DOM.
                __builder2.AddAttribute(31, "value", TextValue);
                __builder2.AddElementReferenceCapture(32, (__value) => { InputElement = __value; });
                __builder2.CloseElement();
            }
            ));
            __builder.AddComponentReferenceCapture(33, (__value) => { ErrorFrame = (AErrorFrame)__value; });
            __builder.CloseComponent();
            __builder.CloseElement();
            // PlaceOnly still renders this cell; ResetControlStyle only hides it, so the layout
            // keeps its width.
            if(ResetPresence != ElementPresence.None)
            {
                __builder.OpenElement(34, "td");
                __builder.AddAttribute(35, "class", "a_editbox_ResetHRefTD");
                __builder.OpenComponent<AResetControl>(36);
                __builder.AddAttribute(37, "HRefId", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(ResetHRefId));
                __builder.AddAttribute(38, "HRef", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(ResetHRefValue));
                __builder.AddAttribute(39, "HRefClasses", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(ResetHRefClasses));
                __builder.AddAttribute(40, "HRefStyle", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(ResetControlStyle));
                __builder.AddAttribute(41, "Title", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(ResetHRefTitle));
                __builder.AddAttribute(42, "Enabled", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(Enabled));
                // Captured so OnAfterRender can point the control's Target at this editor.
                __builder.AddComponentReferenceCapture(43, (__value) => { ResetControl = (AResetControl)__value; });
                __builder.CloseComponent();
                __builder.CloseElement();
            }
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
        }
        catch(System.Exception __writemodularinterfaceex){ TELRENEX.UComponentBase.ProcessRenderingError(GetType(), __writemodularinterfaceex, true); }}
        #pragma warning restore 1998
    }
}
#pragma warning restore 1591
