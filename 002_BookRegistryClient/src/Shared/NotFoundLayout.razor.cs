/*
 * Layout that renders Body inside a single captured div. Initialization resets the current page,
 * blocks and neutralizes input, resets the page-name icon and requests escape. On_Load then
 * registers the div as page content and unblocks input, so input stays blocked between the two
 * steps.
 */
namespace BookRegistry.Client.Shared
   { using System;
     using Microsoft.AspNetCore.Components;
     using Microsoft.AspNetCore.Components.Rendering;
     using TELRENEX;

   public class NotFoundLayout : ALayoutComponent
      { protected ElementReference PageContentDIV;

        protected override void OnInitialized() =>
         go(delegate { APageComponent.ResetCurrentPage();
                       // Input is blocked before base.OnInitialized, which runs last inside the
                       // same delegate.
                       UInputBlocking.Block(); UInputBlocking.NeutralizeInstances();
                       UBrivomex.ResetPageNameDropdownIcon();
                       ULayoutComponentBase.SetEscapeRequested();
                       base.OnInitialized();
                     }); // OnInitialized


        protected override void On_Load() =>
           go(delegate { UBrivomex.SpecifyPageContent(PageContentDIV);
                         UBrivomex.ResetOperationFailure();
                         // Unblocking comes after the content div is registered and the operation
                         // failure is reset.
                         UInputBlocking.Unblock();
                       }); // On_Load

        protected override void BuildRenderTree(RenderTreeBuilder builder)
           { try
                { builder.OpenElement(0, "div");
                     builder.AddAttribute(1, "id", "notfound_layout_BodyDIV");
                     // PageContentDIV holds a usable reference only after this div has rendered,
                     // and On_Load reads it, so On_Load must run after the first render. Rendering
                     // errors go to ULayoutComponentBase.ProcessRenderingError.
                     builder.AddElementReferenceCapture(2, value => PageContentDIV = value);
                     builder.AddContent(3, Body);
                  builder.CloseElement();
                }
             catch (Exception e)
                { ULayoutComponentBase.ProcessRenderingError(GetType(), e, true); }
           } // BuildRenderTree
      }
}
