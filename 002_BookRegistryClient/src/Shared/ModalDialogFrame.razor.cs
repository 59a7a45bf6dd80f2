/*
 * Renders a modal dialog shell: a veil div, plus nested flex spacer divs around the dialog div
 * that hosts ChildContent. Show and Hide toggle visibility through named script functions and keep
 * IsOpen in step with them, so callers should open and close the frame only through these two
 * methods.
 */
namespace BookRegistry.Client.Shared
   { using System;
     using Microsoft.AspNetCore.Components;
     using Microsoft.AspNetCore.Components.Rendering;
     using TELRENEX;

   public class ModalDialogFrame : AComponent
      { [Parameter] public RenderFragment ChildContent { get; set; }

        public bool IsOpen { get; private set; }

        /// <summary>
        /// Returns true only when the state actually changed. Show(false) defers to Hide, and
        /// calling Show on an already open frame does nothing and returns false.
        /// </summary>
        internal bool Show(bool show = true)
           { if (!show)
                return Hide();

             if (IsOpen)
                return false;

             // The script call comes before the flag update, and StateHasChanged then queues a
             // render with the new IsOpen.
             JS.Invoke("ModalDialogFrame_Open"); IsOpen = true;
             StateHasChanged();
             return true; }

        /// <summary>
        /// Mirror of Show: closing an already closed frame is a no-op that returns false.
        /// </summary>
        internal bool Hide()
           { if (!IsOpen)
               return false;

             JS.Invoke("ModalDialogFrame_Close"); IsOpen = false;
             StateHasChanged();
             return true; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
           { try
                { builder.AddMarkupContent(0, "<div id=\"modal_dialog_VeilDIV\"></div>\r\n");
                  // The outer spacers, at width 100%, take flex shares 1 and 3, and the inner
                  // ones, at height 100%, take 1 each. When these divs are laid out as flex items,
                  // the dialog is centred one way and pushed toward the first spacer the other
                  // way.
                  builder.OpenElement(1, "div");
                     builder.AddAttribute(2, "id", "modal_dialog_SpaceDIV");
                     builder.AddMarkupContent(3, "<div style=\"flex: 1; width: 100%\"></div>\r\n   ");
                     builder.OpenElement(4, "div");
                        builder.AddAttribute(5, "id", "modal_dialog_MiddleDIV");
                        builder.AddMarkupContent(6, "<div style=\"flex: 1; height: 100%\"></div>\r\n      ");
                        builder.OpenElement(7, "div");
                           builder.AddAttribute(8, "id", "modal_dialog_DialogDIV");
                           builder.AddContent(9, ChildContent);
                        builder.CloseElement();
                        builder.AddMarkupContent(10, "\r\n      <div style=\"flex: 1; height: 100%\"></div>");
                     builder.CloseElement();
                     builder.AddMarkupContent(11, "\r\n   <div style=\"flex: 3; width: 100%\"></div>");
                  builder.CloseElement();
                }
             catch (Exception e)
                { UComponentBase.ProcessRenderingError(GetType(), e, true); }
           } // BuildRenderTree
      }
}
