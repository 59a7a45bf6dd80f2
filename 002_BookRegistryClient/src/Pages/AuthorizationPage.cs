/*
 * Renders the login page. While no session is open it shows a user-name and password form with
 * reset controls, an aggregated error list, a submit button and clickable sample accounts. Once a
 * session is open it shows the signed-in user's requisites instead. Each edit runs the per-field
 * validators, sends the collected messages to the error list, and lets EnableSubmission toggle the
 * button, re-rendering only when that state flips. Submission revalidates, calls the authorization
 * service, opens the session with the returned user info and local time, and navigates home.
 */
using System;
using System.Collections.Generic;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using TELRENEX;
using CommonHelpers;
using BookRegistry.Client.Shared;

namespace BookRegistry.Client.Pages
{
   [Route ("/authorization")]
   public class AuthorizationPage: APageComponent
   {
      /// <summary>
      /// Filled by reference captures in BuildAuthorizationForm, so these stay null until the form
      /// branch has rendered once and are not captured while a session is open.
      /// </summary>
      protected AEditBox     UserNameEdit;
      protected AEditBox     PasswordEdit;
      protected AResetControl ResetControl_UserName;
      protected AResetControl ResetControl_Password;
      protected AErrorList   ErrorList;
      protected AButton      SubmitButton;

      /* Editing box states: */

      private bool IsSubmissionEnabled;

      /* User authentication service: */

      private static UserAuthorizationService SRV { get => Services.UserAuthorizationService; }

      /* Static user information, when user account is opened: */

      private static Client.DB.ServiceUser_Info USR { get => Session.UserInfo; }

      /* Known user accesses: */

      private const string KnownUser_1 = "user1";
      private const string Password_1   = "12345";

      private const string KnownUser_2 = "user2";
      private const string Password_2   = "67890";

      private const string KnownUser_3 = "$pushkin";
      private const string Password_3   = "qwerty";

      private const string KnownUser_4 = "$lermont";
      private const string Password_4   = "asdfgh";

      /* BuildRenderTree-employed properties: */

      private MarkupString ColumnTD { get => (MarkupString) "<td><span class=\"faint_bold_text\">:</span>&nbsp;</td>"; }

      /// <summary>
      /// In-page fragment links built from each known user name; the actual insertion into the edit
      /// boxes is done by the link's ON_Click handler set up in BuildKnownUser.
      /// </summary>
      private string KnownUserHRef_1 { get => "#" + KnownUser_1; }
      private string KnownUserHRef_2 { get => "#" + KnownUser_2; }
      private string KnownUserHRef_3 { get => "#" + KnownUser_3; }
      private string KnownUserHRef_4 { get => "#" + KnownUser_4; }

      /// <summary>
      /// Tooltip for each known-user link, naming the pair that a click inserts into the two edit
      /// boxes.
      /// </summary>
      private string KnownUserInsertTitle_1 { get => $"Insert: \"{KnownUser_1}\", \"{Password_1}\""; }
      private string KnownUserInsertTitle_2 { get => $"Insert: \"{KnownUser_2}\", \"{Password_2}\""; }
      private string KnownUserInsertTitle_3 { get => $"Insert: \"{KnownUser_3}\", \"{Password_3}\""; }
      private string KnownUserInsertTitle_4 { get => $"Insert: \"{KnownUser_4}\", \"{Password_4}\""; }

      /* Base:  */

      protected override void On_Load ()
      {
         go
         (() =>
         {
            AuthorizationMI.ApplyToUI ();
            Page_Prepare ();

            // The edit boxes and reset controls exist only when the form branch renders, so
            // binding the reset targets and computing the starting error and submission state must
            // be skipped when the session is already open.
            if (!Session.IsOpen)   /* avoid this actions for reopened page */
            {
               ResetControl_UserName.Target = UserNameEdit;
               ResetControl_Password.Target = PasswordEdit;

               // Sets the initial button state from the boxes' starting text; if both start empty,
               // the validators reject them and the button stays disabled.
               AggregateInputError_EnableSubmission ();
            }
         });
      }

      protected override void On_AutoFocus ()
      {
         // Focus goes to the user-name box only when the form is rendered, since that box exists
         // only then.
         if (!Session.IsOpen)
            UserNameEdit.DeferredFocus ();
      }

      /* Element events: */

      private string UserName_Validate (string text)
         => text == ""              ? "User name is empty." :
            text.Contains (' ')     ? "User name must not contain spaces." :
            text.Length > 20        ? "User name is too long." :
            null;

      /// <summary>
      /// Same scheme as UserName_Validate but with a 30-character limit. The first failing rule
      /// wins, checked as empty, then spaces, then length, and null means valid. For example, "a b"
      /// yields the spaces message, and a 31-character password without spaces yields the too-long
      /// message.
      /// </summary>
      private string Password_Validate (string text)
         => text == ""              ? "Password field is empty." :
            text.Contains (' ')     ? "Password must not contain spaces." :
            text.Length > 30        ? "Password is too long." :
            null;

      /// <summary>
      /// Used both before submission and after the known-user links set the text directly, so the
      /// boxes, the error list and the button all reflect the current values.
      /// </summary>
      private bool ValidateInput ()
      {
         UserNameEdit.ValidateInput ();    // each edit box should be validated for input before dispatch request
         PasswordEdit.ValidateInput ();    // for it to reflect the error state with respect to possible external value change 

         return AggregateInputError_EnableSubmission ();
      }

      private bool AggregateInputError_EnableSubmission ()
      {
         // Messages are collected user name first, then password, which fixes their order in the
         // error list.
         var errorMessages = new List <string> ();
         var message = UserNameEdit.ErrorMessage;              if (message != null)  errorMessages.Add (message);
             message = PasswordEdit.ErrorMessage;              if (message != null)  errorMessages.Add (message);

         // The button state is refreshed before the list is shown; it is decided independently of
         // the collected messages.
         EnableSubmission ();

         return ErrorList.SetErrorMessages (errorMessages);    /* Show aggregated error message list */
      }

      /// <summary>
      /// Submission needs both boxes free of reported errors and both current texts accepted by the
      /// validators, so text a box has not validated yet is still checked here.
      /// </summary>
      private bool EnableSubmission ()
      {
         bool enable =  !UserNameEdit.HasError &&
                        !PasswordEdit.HasError &&
                         UserName_Validate (UserNameEdit.Text) == null &&
                         Password_Validate (PasswordEdit.Text) == null;

         // Re-renders only when the state flips, so typing that keeps the button enabled causes no
         // extra render from here; the render then passes the new value to the button's Enabled
         // attribute.
         if (enable != IsSubmissionEnabled)
         {
            IsSubmissionEnabled = enable;
            StateHasChanged ();
         }

         return enable;
      }

      private void KnownUserA_OnClick (string userName, string password)
      {
         go
         (() =>
         {
            // After the pair is inserted, ValidateInput refreshes error states, the error list and
            // the button; focus then returns to the user-name box, since the links themselves are
            // not focusable.
            UserNameEdit.Text = userName;
            PasswordEdit.Text = password;

            ValidateInput ();

            UserNameEdit.Focus ();
         });
      }

      private void EditBox_OnInput ()
      {
         go
         (() =>
         {
            AggregateInputError_EnableSubmission ();
         });
      }

      private void EditBox_OnKeyDown (KeyboardEventArgs e)
      {
         go
         (() =>
         {
            // Enter without modifiers goes through SubmitButton.Click, so keyboard and mouse share
            // the path through SubmitButton_OnClick_A; other keys and modified Enter are ignored.
            if (e.Key == "Enter" && !e.HasKeyModifiers ())
               SubmitButton.Click ();
         });
      }

      private void SubmitButton_OnClick_A ()
      {
         GO
         (async () => { using (new ForeOperation (true))
         {
            ValidateInput ();

            // On invalid input an error dialog shows the aggregated messages and no request is
            // sent. Focus goes to the first box with an error in form order, or to the button if
            // neither box reports one.
            if (ErrorList.HasErrors)
            {
               await ESC_ShowError_A ("Input error", ErrorList.AggregatedMessageNN);

               if      (UserNameEdit.HasError)
                  UserNameEdit.Focus ();
               else if (PasswordEdit.HasError)
                  PasswordEdit.Focus ();
               else
                  SubmitButton.Focus ();

               return;
            }

            using (new SaveFocus (false))   // each action concerning IsOpen must restore bacground after visual change
            {
               ServiceInvocationResult <AuthorizeUser_Response> sir = await SRV.ESC_AuthorizeUser_A (UserNameEdit.Text, PasswordEdit.Text);

               // An abandoned call or a request error ends the handler without opening a session;
               // the second check also shows the error.
               if (WasAbandoned_Notify_Deactivate      (sir)) return;
               if (await ESC_HasRequestError_ShowError_A (sir)) return;

               AuthorizeUser_Response rsp = sir.ResponseNN;
               // Login time comes from the client's local clock, which is why the requisites view
               // labels it as local.
               DateTime localTime = DateTime.Now;

               // Opening the session makes Session.IsOpen true, so the next render of this page
               // shows the requisites instead of the form.
               Session.Open (rsp.UserInfo, rsp.RoleName, localTime);

               NAV.NavigateTo ("/");
            }
         }});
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
            // The view is chosen from Session.IsOpen on every render, not once at load.
            if (Session.IsOpen)
               BuildUserRequisites (__builder);
            else
               BuildAuthorizationForm (__builder);
         }
         catch (Exception ex)
         {
            // Rendering exceptions go to the shared handler with this page's type and true;
            // ErrorPage passes false for the same argument.
            UComponentBase.ProcessRenderingError (GetType (), ex, true);
         }
      }

      /// <summary>
      /// USR reads Session.UserInfo, which is valid here because this is called only while the
      /// session is open. Sequence numbers are fixed per call site so the renderer can match nodes
      /// between renders. The name rows use blocks starting at 20, 30, 40 and 50, each taking seq
      /// to seq+7, with the separator after it at seq+9.
      /// </summary>
      private void BuildUserRequisites (RenderTreeBuilder b)
      {
         b.OpenElement (0, "div");
         b.OpenElement (1, "table");
         b.AddAttribute (2, "id", "pg_authorization_UserRequisitesTable");
         b.AddAttribute (3, "class", "line_height_1");
         b.OpenElement (4, "tbody");

         b.OpenElement (5, "tr");
         b.AddMarkupContent (6, "<td><u>Login-name</u></td>");
         b.AddContent (7, ColumnTD);
         b.AddMarkupContent (8, "\r\n            ");
         b.OpenElement (9, "td");
         b.OpenElement (10, "b");
         b.AddContent (11, USR.LoginName);
         b.CloseElement ();
         // Sequence 12 appears only for administrators; skipping it leaves the other numbers
         // unchanged.
         if (USR.IsAdministrator)
            b.AddMarkupContent (12, "<span class=\"faint_text\"> (administrator)</span>");
         b.CloseElement ();
         b.CloseElement ();
         b.AddMarkupContent (13, "\r\n         ");
         // Spacer row between the login-name row and the name rows.
         b.AddMarkupContent (14, "<tr><td style=\"height: 3px\"></td></tr>\r\n         ");

         BuildRequisiteRow (b, 20, "Initials",    USR.Initials,   false);
         b.AddMarkupContent (29, "\r\n         ");
         BuildRequisiteRow (b, 30, "Last name",   USR.LastName,   true);
         b.AddMarkupContent (39, "\r\n         ");
         BuildRequisiteRow (b, 40, "First name",  USR.FirstName,  true);
         b.AddMarkupContent (49, "\r\n         ");
         BuildRequisiteRow (b, 50, "Second name", USR.SecondName, true);

         b.CloseElement ();
         b.CloseElement ();

         b.AddMarkupContent (60, "\r\n   ");
         b.OpenElement (61, "p");
         b.AddAttribute (62, "class", "littleSpacingP");
         b.AddMarkupContent (63, "\r\n      Logged-in: ");
         b.OpenElement (64, "b");
         // Cast to object so the login time is rendered as text through its string conversion.
         b.AddContent (65, (object) Session.LoginTime);
         b.CloseElement ();
         b.AddContent (66, " ");
         b.AddMarkupContent (67, "<span class=\"faint_text\">(loc.)</span><br>\r\n      Registration date: ");
         b.OpenElement (68, "b");
         b.AddContent (69, USR.RegistrationDate ().ToShortDateString ());
         b.CloseElement ();
         b.CloseElement ();

         b.CloseElement ();
      }

      /// <summary>
      /// Emits one label/value row using seq through seq+7, so callers must reserve at least eight
      /// numbers per row; for example, seq 30 uses 30–37. When italic is false, seq+6 is skipped
      /// and the value is wrapped in &lt;b&gt; only; otherwise it becomes
      /// &lt;b&gt;&lt;i&gt;value&lt;/i&gt;&lt;/b&gt;.
      /// </summary>
      private void BuildRequisiteRow (RenderTreeBuilder b, int seq, string label, object value, bool italic)
      {
         b.OpenElement (seq, "tr");
         b.AddMarkupContent (seq + 1, $"<td>{label}</td>");
         b.AddContent (seq + 2, ColumnTD);
         b.AddMarkupContent (seq + 3, "\r\n            ");
         b.OpenElement (seq + 4, "td");
         b.OpenElement (seq + 5, "b");
         if (italic)
            b.OpenElement (seq + 6, "i");
         b.AddContent (seq + 7, value);
         if (italic)
            b.CloseElement ();
         b.CloseElement ();
         b.CloseElement ();
         b.CloseElement ();
      }

      /// <summary>
      /// Sequence ranges are the header at 100–104, the input rows at 110–126 and 140–156, the
      /// button at 161–174, the error list at 176–179, the known users at 200–277 in blocks of 20,
      /// and the closing markup at 280–282.
      /// </summary>
      private void BuildAuthorizationForm (RenderTreeBuilder b)
      {
         b.OpenElement (100, "div");
         b.AddAttribute (101, "id", "pg_authorization_UNPFrameDIV");
         b.AddMarkupContent (102, "<p class=\"page_ImpressiveTitle\">\r\n      Authorization (log-in to <b>BookRegistry</b>-service):\r\n   </p>\r\n   ");

         b.OpenElement (103, "table");
         b.OpenElement (104, "tbody");

         // The capture lambdas assign the page fields that the validation, focus and reset-binding
         // code reads after rendering.
         BuildInputRow (b, 110,
                        "<td class=\"page_ActiveLabel\"><u>U</u>ser name:</td>\r\n            <td>&nbsp;</td>\r\n            ",
                        false, "your login-name", "Input here your login-name", "u", UserName_Validate,
                        edit => UserNameEdit = edit, reset => ResetControl_UserName = reset);
         b.AddMarkupContent (130, "\r\n         ");
         b.AddMarkupContent (131, "<tr><td></td></tr>\r\n         ");
         BuildInputRow (b, 140,
                        "<td class=\"page_ActiveLabel\"><u>P</u>assword:</td>\r\n            <td></td>\r\n            ",
                        true, "your password", "Input here your password", "p", Password_Validate,
                        edit => PasswordEdit = edit, reset => ResetControl_Password = reset);
         b.AddMarkupContent (160, "\r\n         ");

         b.OpenElement (161, "tr");
         b.OpenElement (162, "td");
         b.AddAttribute (163, "colspan", "3");
         b.AddAttribute (164, "style", "text-align: right");
         b.OpenComponent <AButton> (165);
         b.AddAttribute (166, "ID", "pg_authorization_OpenSessionBUTTON");
         b.AddAttribute (167, "Classes_0", "btn btn-primary");
         b.AddAttribute (168, "Title", "Query access to the service");
         // Bound to IsSubmissionEnabled, which is why EnableSubmission calls StateHasChanged when
         // that value changes.
         b.AddAttribute (169, "Enabled", IsSubmissionEnabled);
         b.AddAttribute (170, "AccessKey", "o");
         b.AddAttribute (171, "ON_Click_A", EventCallback.Factory.Create (this, new Action (SubmitButton_OnClick_A)));
         b.AddAttribute (172, "ChildContent", (RenderFragment) (b2 => b2.AddMarkupContent (173, "<u>O</u>pen session")));
         b.AddComponentReferenceCapture (174, value => SubmitButton = (AButton) value);
         b.CloseComponent ();
         b.CloseElement ();
         b.CloseElement ();

         b.CloseElement ();
         b.CloseElement ();

         b.AddMarkupContent (175, "\r\n   ");
         b.OpenComponent <AErrorList> (176);
         b.AddAttribute (177, "ULClasses", "page_InputErrorUL");
         b.AddAttribute (178, "SpanClasses", "page_InputErrorSPAN");
         b.AddComponentReferenceCapture (179, value => ErrorList = (AErrorList) value);
         b.CloseComponent ();

         b.AddMarkupContent (180, "\r\n   ");
         b.OpenElement (181, "div");
         b.AddAttribute (182, "class", "faint_text");
         b.AddMarkupContent (183, "\r\n      /*<br>\r\n      ");
         BuildKnownUser (b, 200, 1, KnownUserHRef_1, KnownUserInsertTitle_1, KnownUser_1, Password_1, false);
         BuildKnownUser (b, 220, 2, KnownUserHRef_2, KnownUserInsertTitle_2, KnownUser_2, Password_2, false);
         BuildKnownUser (b, 240, 3, KnownUserHRef_3, KnownUserInsertTitle_3, KnownUser_3, Password_3, true);
         BuildKnownUser (b, 260, 4, KnownUserHRef_4, KnownUserInsertTitle_4, KnownUser_4, Password_4, true);
         b.AddMarkupContent (280, "*/\r\n   ");
         b.CloseElement ();

         b.CloseElement ();

         b.AddMarkupContent (281, "\r\n<br><br>\r\n");
         b.AddMarkupContent (282, "<i>\r\n   Power users (with <b>$</b>-name-prefix) are authenticated by MSSQL-procedure (as SQL-Server users).\r\n</i>");
      }

      /// <summary>
      /// Builds one labelled edit row plus a reset-control cell using seq through seq+16; seq+4 is
      /// used only for the password box. Both rows share EditBox_OnInput and EditBox_OnKeyDown, and
      /// each row's validator is passed in as InputValidationCallback.
      /// </summary>
      private void BuildInputRow (RenderTreeBuilder b, int seq, string labelMarkup, bool isPassword,
                                  string placeholder, string title, string accessKey,
                                  InputValidationCallback_Text validate,
                                  Action <AEditBox> captureEdit, Action <AResetControl> captureReset)
      {
         b.OpenElement (seq, "tr");
         b.AddMarkupContent (seq + 1, labelMarkup);
         b.OpenElement (seq + 2, "td");
         b.OpenComponent <AEditBox> (seq + 3);
         if (isPassword)
            b.AddAttribute (seq + 4, "IsPasswordEditor", true);
         b.AddAttribute (seq + 5, "InputClasses_0", "form-control");
         b.AddAttribute (seq + 6, "Placeholder", placeholder);
         b.AddAttribute (seq + 7, "Title", title);
         b.AddAttribute (seq + 8, "AccessKey", accessKey);
         b.AddAttribute (seq + 9, "InputValidationCallback", validate);
         b.AddAttribute (seq + 10, "ON_Input", new Action (EditBox_OnInput));
         b.AddAttribute (seq + 11, "ON_KeyDown", new Action <KeyboardEventArgs> (EditBox_OnKeyDown));
         b.AddComponentReferenceCapture (seq + 12, value => captureEdit ((AEditBox) value));
         b.CloseComponent ();
         b.CloseElement ();
         b.AddMarkupContent (seq + 13, "\r\n            ");
         b.OpenElement (seq + 14, "td");
         b.OpenComponent <AResetControl> (seq + 15);
         b.AddComponentReferenceCapture (seq + 16, value => captureReset ((AResetControl) value));
         b.CloseComponent ();
         b.CloseElement ();
         b.CloseElement ();
      }

      /// <summary>
      /// Each link's click lambda captures its own userName and password, so a link always inserts
      /// its own pair. Uses seq to seq+17, with seq+8 to seq+11 and seq+13 to seq+16 going to the
      /// two selectable spans.
      /// </summary>
      private void BuildKnownUser (RenderTreeBuilder b, int seq, int number, string hRef, string title,
                                   string userName, string password, bool isAdministrator)
      {
         b.OpenComponent <AHRef> (seq);
         b.AddAttribute (seq + 1, "HRef", hRef);
         b.AddAttribute (seq + 2, "Title", title);
         b.AddAttribute (seq + 3, "Focusable", false);
         b.AddAttribute (seq + 4, "ON_Click", new Action (() => KnownUserA_OnClick (userName, password)));
         // The child fragment is built by its own builder, so seq+6 there does not clash with the
         // outer sequence numbers.
         b.AddAttribute (seq + 5, "ChildContent", (RenderFragment) (b2 => b2.AddMarkupContent (seq + 6, $"<b>{number}</b>")));
         b.CloseComponent ();
         b.AddMarkupContent (seq + 7, ")\r\n         User: ");
         BuildSelectableText (b, seq + 8, userName);
         b.AddMarkupContent (seq + 12, ";\r\n         password: ");
         BuildSelectableText (b, seq + 13, password);
         b.AddMarkupContent (seq + 17, isAdministrator ? " (administrator)<br>\r\n      " : "<br>\r\n      ");
      }

      /// <summary>
      /// The onclick value is a plain string attribute emitted into the HTML, so a click calls the
      /// page script function Element_SelectAll on the span rather than a .NET handler.
      /// </summary>
      private static void BuildSelectableText (RenderTreeBuilder b, int seq, string text)
      {
         b.OpenElement (seq, "span");
         b.AddAttribute (seq + 1, "class", "pg_authorization_TextSelectionSPAN");
         b.AddAttribute (seq + 2, "onclick", "Element_SelectAll(this)");
         b.AddContent (seq + 3, text);
         b.CloseElement ();
      }
   }
}
