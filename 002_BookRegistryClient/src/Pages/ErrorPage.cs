/*
 * Shows the last application error recorded by UBreakdown. When error info exists, it shows a
 * title and a button that forgets the error; otherwise it shows a notice. Either way it follows
 * with the exception cause, the error message and the exception HTML where present. OnInitialized
 * snapshots the message and exception HTML into fields once, while the cause and HasError are read
 * on each render. Loading marks the error as shown, and forgetting it resets the info, reapplies
 * ErrorMI and navigates home.
 */
using System;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using TELRENEX;
using CommonHelpers;
using BookRegistry.Client.Shared;

namespace BookRegistry.Client.Pages
{
   [Route ("/error")]
   public class ErrorPage: APageComponent
   {
      /// <summary>
      /// Message prepared by UMarkup.ProvideWithEscapes and later added as raw markup; it is null
      /// when no message was recorded, which omits its paragraph.
      /// </summary>
      private string ErrorMessageHtml;

      /// <summary>
      /// Set to an empty markup string when no exception HTML exists, so after initialization it is
      /// not null and its paragraph is emitted, possibly empty.
      /// </summary>
      private MarkupString? ExceptionMarkup;

      /* UBreakdown-employed properties: */

      private string ExceptionCause => UBreakdown.ExceptionCause;

      private bool IsExceptionError => UBreakdown.Exception != null;

      private bool HasError => UBreakdown.HasErrorInfo;

      /// <summary>
      /// Debug builds use the class whose name marks it as showing the stack; other builds use the
      /// plain exception-text class.
      /// </summary>
      private string ExceptionMarkupClass => Program.IsDebugConfiguration ? "pg_error_ExceptionTextWithStack" : "pg_error_ExceptionText";

      /* Titles: */

      private string ForgetErrorTitle => "Reset last error info …\n(That will cause navigation to home-page after reset.)";

      /* Base: */

      protected override void OnInitialized ()
      { 
         go
         (() =>
         {
            base.OnInitialized ();

            if (UBreakdown.ErrorMessage != null)
               ErrorMessageHtml = UMarkup.ProvideWithEscapes (UBreakdown.ErrorMessage);

            ExceptionMarkup = (MarkupString) (UBreakdown.ExceptionHtml ?? "");
         });
      }

      protected override void On_Load ()
      {
         go
         (() =>
         {
            ErrorMI.ApplyToUI ();

            DeferredFocusBackground = true;     /* because page is not frame owner */

            /* That is to eliminate possible second display of the page fragment (never observed actually). */

            UBreakdown.NotifyErrorShown ();
         });
      }

      /* Element events: */

      private void ButtonForgetError_OnClick ()
      {
         GO
         (() =>
         {
            // The info is reset before ErrorMI is reapplied so the reapplied state matches the
            // cleared error; navigation home follows, as the button title announces.
            UBreakdown.ResetErrorInfo ();
            ErrorMI.ApplyToUI ();

            NAV.NavigateTo ("/");
         });
      }

      /* BuildRenderTree: */

      protected override
      void BuildRenderTree
      (
         RenderTreeBuilder __builder
      )
      {
         try
         {
            // Sequence numbers are fixed per element: 0–8 for the error header, 10 for the notice,
            // 11–13 for the cause, 15–17 for the message and 20–22 for the exception paragraph.
            if (HasError)
            {
               __builder.OpenComponent <AButton> (0);
               __builder.AddAttribute (1, "Style", "float: right");
               __builder.AddAttribute (2, "Title", ForgetErrorTitle);
               __builder.AddAttribute (3, "Focusable", false);
               __builder.AddAttribute (4, "ON_Click", new Action (ButtonForgetError_OnClick));
               __builder.AddAttribute (5, "ChildContent", (RenderFragment) (b =>
               {
                  b.AddMarkupContent (6, "<img src=\"lib/open-iconic/png/x-2x.png\">&nbsp;&nbsp;");
                  b.AddMarkupContent (7, "<span style=\"vertical-align: middle\">Forget this error</span>");
               }));
               __builder.CloseComponent ();
               __builder.AddMarkupContent (8, "\r\n<p class=\"page_ImpressiveTitle\">\r\n   Error in <b>BookRegistry</b>-application (SPA)\r\n</p>");
            }
            else
            {
               __builder.AddMarkupContent (10, "<span class=\"page_ModestTitle\">\r\n   There is no last error information about application error.\r\n</span>");
            }

            if (ExceptionCause != null)
               BuildParagraph (__builder, 11, "id", "pg_error_ExceptionCause", ExceptionCause);

            if (ErrorMessageHtml != null)
            {
               __builder.OpenElement (15, "p");
               __builder.AddAttribute (16, "id", "pg_error_ErrorMessage");
               __builder.AddMarkupContent (17, ErrorMessageHtml);
               __builder.CloseElement ();
            }

            if (ExceptionMarkup != null)
            {
               __builder.OpenElement (20, "p");
               __builder.AddAttribute (21, "class", ExceptionMarkupClass);
               __builder.AddContent (22, ExceptionMarkup.Value);
               __builder.CloseElement ();
            }
         }
         catch (Exception ex)
         {
            UComponentBase.ProcessRenderingError (GetType (), ex, false);
         }
      }

      /// <summary>
      /// Paragraph with a single attribute using seq to seq+2; the text is added as ordinary
      /// content, not as markup.
      /// </summary>
      private static void BuildParagraph (RenderTreeBuilder b, int seq, string attributeName, string attributeValue, string text)
      {
         b.OpenElement (seq, "p");
         b.AddAttribute (seq + 1, attributeName, attributeValue);
         b.AddContent (seq + 2, text);
         b.CloseElement ();
      }
   }
}
