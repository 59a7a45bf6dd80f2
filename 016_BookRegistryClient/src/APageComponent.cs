/*
 * Abstract page base that keeps the current page in a static slot, which the dialog and focus
 * helpers use, and counts live pages. On initialization it waits for an idle foreground operation
 * to clear before unlocking. After each render, the current page schedules an auto-focus attempt
 * 100 ms later. Disposal releases the slot only if this page holds it.
 */
using TELRENEX;
using BookRegistry.Client.Pages;
using BookRegistry.Client.Pages.HomePage;
using BookRegistry.Client.Shared;
using CommonHelpers.WASM;
using Microsoft.AspNetCore.Components;
using System.ComponentModel;
using System.Threading.Tasks;

namespace BookRegistry.Client
{
   public abstract class APageComponent : AComponent
   {
      #region --- Identification

      #region - Init

      /// <summary>
      /// IsLocked is true only when UnlockOnLoad was false at initialization, and a locked page
      /// skips auto-focus.
      /// </summary>
      public bool IsInitialized { get; private set; }
      public bool IsLocked { get; private set; }
      public bool IsCurrentPage { get; private set; }
      public virtual bool IsInVigour => true;

      [DefaultValue( true )]
      protected bool UnlockOnLoad { get; set; } = true;
      protected bool DeferredFocusBackground { get; set; } = false;

      /// <summary>
      /// Stays null until the first in-vigour page initializes, and becomes null again after that
      /// page is disposed.
      /// </summary>
      public static APageComponent CurrentPage { get; private set; } = null!;
      public static int PageCount { get; private set; }
      /// <summary>
      /// Incremented on each construction and decremented in OnDispose, so it counts pages not yet
      /// disposed.
      /// </summary>
      public APageComponent()
      {
         PageCount++;
      }

      protected override bool GetIsCurrentPage() => IsCurrentPage;

      /// <summary>
      /// Clears the busy state, then blocks synchronously on Exclusive.WaitOperation_A; a false
      /// result means an open, active operation is still running.
      /// </summary>
      protected bool CompletePageLoadingUnlock()
      {
         SetBusyState( false );

         return Exclusive.WaitOperation_A().GetAwaiter().GetResult();
      }

      protected override void OnInitialized()
      {
         // A second initialization is reported and otherwise ignored.
         if ( IsInitialized )
         {
            UtilX.HandlePossibleBugProgrammingError( 1197 );
            return;
         }

         // Pages not in vigour skip current-page registration, scrolling and unlocking, but they
         // still clear the busy state and count as initialized.
         if ( IsInVigour )
         {
            // The previous page is demoted first so that only one page reports IsCurrentPage.
            if ( CurrentPage is not null )
               CurrentPage.IsCurrentPage = false;

            CurrentPage = this;

            IsCurrentPage = true;

            if ( NAV.CurrentUri.Contains( "/Pages/" ) )
               JS.Invoke( "ScrollToTop", MainElement! );

            if ( UnlockOnLoad )
            {
               IsLocked = false;

               // When an active operation blocks the unlock, the method returns early and
               // IsInitialized stays false.
               if ( !CompletePageLoadingUnlock() )
               {
                  return;
               }
            }
            else
            {
               IsLocked = true;
            }
         }

         SetBusyState( false );

         IsInitialized = true;
      }

      protected virtual void On_AutoFocus()
      {
         if ( !IsLocked && IsCurrentPage && !Interop_Focus() )
            Interop_DeferredFocus();
      }

      protected override void OnAfterRender( bool firstRender )
      {
         base.OnAfterRender( firstRender );

         // Both render hooks schedule On_AutoFocus through BackwardDeferred with a 100 ms delay,
         // so focus is tried after rendering; a page that is not current schedules nothing.
         if ( IsInVigour && IsCurrentPage )
         {
            BackwardDeferred.Invoke( milliseconds: 100, "On_AutoFocus" );
         }
      }

      protected override async Task OnAfterRenderAsync( bool firstRender )
      {
         await base.OnAfterRenderAsync( firstRender );

         if ( IsInVigour && IsCurrentPage )
         {
            BackwardDeferred.Invoke( milliseconds: 100, "On_AutoFocus" );
         }
      }

      protected virtual MessageBox MessageBoxInstance => Layout.MessageBoxInstance;
      #endregion

      #region - Clean-Up

      protected override void OnDispose()
      {
         // Only the page holding the slot clears it, so disposing an older page leaves a newer
         // CurrentPage in place.
         if ( IsCurrentPage )
         {
            CurrentPage = null!;
            IsCurrentPage = false;
         }

         PageCount--;

         base.OnDispose();
      }

      #endregion

      #region - Pre-render validation stage

      public bool Page_WasPrepared { get; private set; }

      public void Page_Prepare()
      {
         Page_Prepare( new object[] { } );
      }

      /// <summary>
      /// The arguments are not inspected; the call only marks the page as prepared.
      /// </summary>
      public void Page_Prepare( params object[] args )
      {
         Page_WasPrepared = true;
      }

      public void Page_Invoke( string identifier, params object[] args )
      {
         JS.Invoke( identifier, args );
      }

      public TResult Page_Invoke<TResult>( string identifier, params object[] args )
      {
         return JS.Invoke<TResult>( identifier, args );
      }

      public ValueTask Page_Invoke_A( string identifier, params object[] args )
      {
         return JS.Invoke_A( identifier, args );
      }

      public ValueTask<TResult> Page_Invoke_A<TResult>( string identifier, params object[] args )
      {
         return JS.Invoke_A<TResult>( identifier, args );
      }

      #endregion

      /// <summary>(Interop Method) Returns whether successful.</summary>
      public bool SaveFocus( AComponent control, bool withSelectRestoring = false )
      {
         // Delegates to the component's outer reset control, which must be assigned, and returns
         // that control's result.
         VerifyAccess();

         return control.Interop_OuterResetControl!.SaveFocus( withSelectRestoring );
      }
      #endregion
   }
}
