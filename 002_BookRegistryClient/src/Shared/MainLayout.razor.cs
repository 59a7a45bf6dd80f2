/*
 * Acts as the application shell, built by hand with a RenderTreeBuilder: it hosts one MessageBox
 * and one ModalDialogFrame, captures references to them and to the page-content div, and wraps the
 * routed Body. A static pointer is set in OnInitialized and cleared in Dispose, so other code can
 * reach the layout, its message box and its modal dialog through static accessors, or ask it to
 * re-render through Update. Without an open session it shows floating links between the home and
 * authorization pages. With a session it shows a header with the user's login, initials, admin
 * flag and login time, a log-off button and one cross-link. On_Load passes the captured content
 * div to UBrivomex.
 */
using System;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;

using TELRENEX;
using BookRegistry.Client;
using BookRegistry.Client.DB;
using BookRegistry.Client.Pages;

using Newtonsoft.Json;

namespace BookRegistry.Client.Shared
{
   //------------------------------------------------------------------------------------

   public class MainLayout : ALayoutComponent, IDisposable
   {
      #region Construction
         public MainLayout()
         {
         }
      #endregion

      #region Properties
         /// <summary>
         /// Filled by the element reference capture in BuildRenderTree, so it holds a default
         /// reference until the outer div has been rendered.
         /// </summary>
         protected ElementReference PageContentDIV;
         /// <summary>
         /// Set by a component reference capture during rendering and null before that; the static
         /// MessageBox accessor throws while it is null.
         /// </summary>
         protected MessageBox MessageBoxInstance;
         protected ModalDialogFrame ModalDialogInstance;

         /// <summary>
         /// Reads Session.UserInfo on every access and is used only in the session-open branch of
         /// the render.
         /// </summary>
         static ServiceUser_Info USR { get => Session.UserInfo; }

         string ToHomePageHRCaption { get => "To home-page"; }
         /// <summary>
         /// Raw markup that underlines and bolds the letter matching ToHomePageAccessKey; it is
         /// inserted as HTML, not escaped text.
         /// </summary>
         MarkupString ToHomePageHRCaption_Markup { get => (MarkupString)"To <u><b>h</b></u>ome-page"; }
         string ToHomePageHRTile { get => "Go to home-page"; }
         string ToHomePageAccessKey { get => "h"; }

         string ToAuthorizationHRCaption { get => "To authorization"; }
         /// <summary>
         /// Same pattern as the home caption, with the highlighted letter matching
         /// ToAuthorizationAccessKey.
         /// </summary>
         MarkupString ToAuthorizationHRCaption_Markup { get => (MarkupString)"To <u><b>a</b></u>uthorization"; }
         string ToAuthorizationHRTile { get => "Go to authorization page"; }
         string ToAuthorizationAccessKey { get => "a"; }

         /// <summary>
         /// Holds the most recently initialized layout; any disposal sets it back to null,
         /// whichever instance is being disposed.
         /// </summary>
         static MainLayout _Instance_;

         public static MainLayout Instance
         {
            get
            {
               // Throws instead of returning null, so calls made before initialization or after
               // disposal fail with a readable message.
               if (_Instance_ == null) throw new InvalidOperationException($"Instance of \"{nameof(MainLayout)}\"-class has not yet been created.");
               return _Instance_;
            }
         }

         /// <summary>
         /// Goes through Instance, so it throws either when no layout is alive or when the
         /// MessageBox reference has not been captured yet.
         /// </summary>
         public static MessageBox MessageBox
         {
            get
            {
               var mb = Instance.MessageBoxInstance;
               if (mb == null) throw new InvalidOperationException($"Instance of \"{nameof(MessageBox)}\"-class is unavailable (\"MainLayout\").");
               return mb;
            }
         }

         public static ModalDialogFrame ModalDialog
         {
            get
            {
               var md = Instance.ModalDialogInstance;
               if (md == null) throw new InvalidOperationException($"Instance of \"{nameof(ModalDialogFrame)}\"-class is unavailable (\"MainLayout\").");
               return md;
            }
         }
      #endregion

      #region Methods
         /// <summary>
         /// Lets non-component code request a re-render; it returns false rather than throwing when
         /// no layout is alive, for example before OnInitialized or after Dispose.
         /// </summary>
         public static bool Update()
         {
            if (_Instance_ == null) return false; else
            {
               _Instance_.StateHasChanged();
               return true;
            }
         }

         /// <summary>
         /// Clearing the pointer makes Instance, MessageBox and ModalDialog throw and Update return
         /// false from then on.
         /// </summary>
         void IDisposable.Dispose() => go(() =>
         {
            _Instance_ = null;
         });

         /// <summary>
         /// The base initialization runs before the instance is published through the static
         /// pointer.
         /// </summary>
         protected override void OnInitialized() => go(() =>
         {
            base.OnInitialized();
            _Instance_ = this;
         });

         protected override void On_Load() => go(() =>
         {
            UBrivomex.SpecifyPageContent(PageContentDIV);
         });
      #endregion

      #region Rendering
         /// <summary>
         /// Each render position has its own fixed sequence number so Blazor's diff can match
         /// frames between renders; the session and no-session branches use separate number ranges.
         /// </summary>
         protected override void BuildRenderTree(RenderTreeBuilder builder)
         {
            try
            {
               builder.OpenComponent<MessageBox>(0);
               builder.AddComponentReferenceCapture(1, reference => { MessageBoxInstance = (MessageBox)reference; });
               builder.CloseComponent();
               builder.AddMarkupContent(2, "\r\n");

               builder.OpenComponent<ModalDialogFrame>(3);
               builder.AddComponentReferenceCapture(4, reference => { ModalDialogInstance = (ModalDialogFrame)reference; });
               builder.CloseComponent();
               builder.AddMarkupContent(5, "\r\n\r\n");

               // This outer div wraps everything below, including the body, and is closed as the
               // last step of the try block.
               builder.OpenElement(6, "div");
               builder.AddElementReferenceCapture(7, reference => { PageContentDIV = reference; });

               if (!Session.IsOpen)
               {
                  builder.OpenElement(8, "div");
                  builder.AddAttribute(9, "id", "mainlayout_XNavigationFloatRefDIV");
                  // The floating navigation box is shifted left by the width difference UBrivomex
                  // reports for the page content. The offset is only recomputed when this layout
                  // re-renders.
                  builder.AddAttribute(10, "style", "right: " + UBrivomex.GetPageContentWidthDiff().ToString() + "px");

                  // The two link conditions are independent, so the floating box may hold the home
                  // link, the authorization link, both, or neither.
                  if (App.IsOnAuthorizationPage)
                  {
                     builder.OpenComponent<AHRef>(11);
                     builder.AddAttribute(12, "HRef", "/");
                     builder.AddAttribute(13, "Title", ToHomePageHRTile);
                     builder.AddAttribute(14, "AccessKey", ToHomePageAccessKey);
                     builder.AddAttribute(15, "Focusable", false);
                     // These floating links navigate through explicit click handlers using NAV,
                     // while the header links further down rely on NavigateAuto.
                     builder.AddAttribute(16, "ON_Click", (Action)ToHomePageHR_OnClick);
                     builder.AddAttribute(17, "ChildContent", (RenderFragment)(content => content.AddContent(18, ToHomePageHRCaption_Markup)));
                     builder.CloseComponent();
                  }

                  if (HomePage.IsOnSelectionSubPage)
                  {
                     builder.OpenComponent<AHRef>(19);
                     builder.AddAttribute(20, "HRef", "/authorization");
                     builder.AddAttribute(21, "Title", ToAuthorizationHRTile);
                     builder.AddAttribute(22, "AccessKey", ToAuthorizationAccessKey);
                     builder.AddAttribute(23, "Focusable", false);
                     builder.AddAttribute(24, "ON_Click", (Action)ToAuthorizationHR_OnClick);
                     builder.AddAttribute(25, "ChildContent", (RenderFragment)(content => content.AddContent(26, ToAuthorizationHRCaption_Markup)));
                     builder.CloseComponent();
                  }

                  builder.CloseElement();
               }

               if (Session.IsOpen)
               {
                  builder.OpenElement(27, "div");
                  builder.AddAttribute(28, "id", "mainlayout_SessionHeaderDIV");

                  builder.OpenElement(29, "div");
                  builder.AddAttribute(30, "id", "mainlayout_SessionElementsDIV");
                  builder.OpenElement(31, "b");
                  builder.AddContent(32, USR.LoginName);
                  builder.CloseElement();
                  builder.AddContent(33, ": ");
                  builder.AddContent(34, USR.Initials);
                  builder.AddMarkupContent(35, "\r\n         ");
                  builder.OpenElement(36, "span");
                  builder.AddAttribute(37, "class", "faint_text");
                  // Null content renders nothing, so for non-administrators the span stays empty.
                  builder.AddContent(38, USR.IsAdministrator ? "(administrator)" : null);
                  builder.AddMarkupContent(39, " |\r\n            Logged-in: ");
                  builder.OpenElement(40, "b");
                  // Short time format in the current culture, marked in the output as local time.
                  builder.AddContent(41, Session.LoginTime.ToShortTimeString());
                  builder.CloseElement();
                  builder.AddMarkupContent(42, " (loc.)&nbsp;\r\n         ");
                  builder.CloseElement();
                  builder.CloseElement();
                  builder.AddMarkupContent(43, "\r\n      ");

                  builder.OpenComponent<AButton>(44);
                  builder.AddAttribute(45, "ID", "mainlayout_CloseSessionBUTTON");
                  builder.AddAttribute(46, "Classes_0", (string)null);
                  // A tab index of -1 takes the button out of sequential keyboard navigation.
                  builder.AddAttribute(47, "TabIndex", (object)(int?)-1);
                  builder.AddAttribute(48, "Title", "Close session (reset credentials, reload current page)");
                  builder.AddAttribute(49, "Focusable", false);
                  builder.AddAttribute(50, "ON_Click", (Action)CloseSessionBUTTON_OnClick);
                  builder.AddAttribute(51, "ChildContent", (RenderFragment)(content => content.AddContent(52, "Log-off")));
                  builder.CloseComponent();
                  builder.AddMarkupContent(53, "\r\n      ");

                  builder.OpenElement(54, "div");
                  builder.AddAttribute(55, "id", "mainlayout_XNavigationHeaderRefDIV");
                  // The header always carries exactly one cross-link: home while on the
                  // authorization page, authorization everywhere else.
                  if (App.IsOnAuthorizationPage)
                  {
                     builder.OpenComponent<AHRef>(56);
                     builder.AddAttribute(57, "HRef", "/");
                     builder.AddAttribute(58, "Title", ToHomePageHRTile);
                     builder.AddAttribute(59, "Focusable", false);
                     builder.AddAttribute(60, "NavigateAuto", true);
                     builder.AddAttribute(61, "ChildContent", (RenderFragment)(content => content.AddContent(62, ToHomePageHRCaption)));
                     builder.CloseComponent();
                  }
                  else
                  {
                     builder.OpenComponent<AHRef>(63);
                     builder.AddAttribute(64, "HRef", "/authorization");
                     builder.AddAttribute(65, "Title", ToAuthorizationHRTile);
                     builder.AddAttribute(66, "Focusable", false);
                     builder.AddAttribute(67, "NavigateAuto", true);
                     builder.AddAttribute(68, "ChildContent", (RenderFragment)(content => content.AddContent(69, ToAuthorizationHRCaption)));
                     builder.CloseComponent();
                  }
                  builder.CloseElement();

                  builder.CloseElement();
               }

               builder.OpenElement(70, "div");
               builder.AddAttribute(71, "id", "mainlayout_BodyDIV");
               // The routed page content is rendered inside its own div below the navigation or
               // session header.
               builder.AddContent(72, Body);
               builder.CloseElement();

               builder.CloseElement();
            }
            catch (Exception ex)
            {
               // Any exception during building is handed over here and not rethrown, so a render
               // can end with a partly built tree.
               ULayoutComponentBase.ProcessRenderingError(GetType(), ex, false);
            }
         }
      #endregion

      #region Reactions on events
         /// <summary>
         /// An empty relative path resolves to the application's base address, which is the home
         /// page; "authorization" resolves relative to that same base.
         /// </summary>
         void ToHomePageHR_OnClick() => GO(() => { NAV.NavigateTo(""); });
         void ToAuthorizationHR_OnClick() => GO(() => { NAV.NavigateTo("authorization"); });

         void CloseSessionBUTTON_OnClick() => GO(() =>
         {
            // The session is closed before the reload starts, so the reloaded page comes up
            // without credentials and renders the no-session branch.
            Session.Close();
            UBrivomex.InitiateReloadPage();
         });
      #endregion
   }

   //------------------------------------------------------------------------------------
}
