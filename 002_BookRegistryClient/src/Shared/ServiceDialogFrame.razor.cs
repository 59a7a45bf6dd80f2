/*
 * Renders a service dialog shell with the same structure as the modal frame but its own element
 * ids and script functions: a veil div and spacer divs around the dialog div that holds
 * ChildContent. Each instance tracks its own IsOpen, which changes only through Show and Hide,
 * after the matching script call.
 */
namespace BookRegistry.Client.Shared
   { using System;
     using Microsoft.AspNetCore.Components;
     using Microsoft.AspNetCore.Components.Rendering;
     using TELRENEX;

   public class ServiceDialogFrame : AComponent
      { [Parameter] public RenderFragment ChildContent { get; set; }

        public bool IsOpen { get; private set; }

        /// <summary>
        /// Passing false delegates to Hide. Opening an already open frame returns false without
        /// calling the script or re-rendering, so the result tells the caller whether anything
        /// changed.
        /// </summary>
        internal bool Show(bool show = true)
           { if (!show)
                return Hide();

             if (IsOpen)
                return false;

             // The flag is set only after ServiceDialogFrame_Open has been invoked, and
             // StateHasChanged then queues a render.
             JS.Invoke("ServiceDialogFrame_Open"); IsOpen = true;
             StateHasChanged();
             return true; }

        /// <summary>
        /// Returns false when the frame is already closed. Otherwise it runs
        /// ServiceDialogFrame_Close, clears the flag and queues a render.
        /// </summary>
        internal bool Hide()
           { if (!IsOpen)
               return false;

             JS.Invoke("ServiceDialogFrame_Close"); IsOpen = false;
             StateHasChanged();
             return true; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
           { try
                { builder.AddMarkupContent(0, "<div id=\"service_dialog_VeilDIV\"></div>\r\n");
                  // The spacers use flex shares 1 and 3 at width 100% and 1 and 1 at height 100%,
                  // the same proportions as in the modal frame, so both dialogs sit at the same
                  // offset.
                  builder.OpenElement(1, "div");
                     builder.AddAttribute(2, "id", "service_dialog_SpaceDIV");
                     builder.AddMarkupContent(3, "<div style=\"flex: 1; width: 100%\"></div>\r\n   ");
                     builder.OpenElement(4, "div");
                        builder.AddAttribute(5, "id", "service_dialog_MiddleDIV");
                        builder.AddMarkupContent(6, "<div style=\"flex: 1; height: 100%\"></div>\r\n      ");
                        builder.OpenElement(7, "div");
                           builder.AddAttribute(8, "id", "service_dialog_DialogDIV");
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
