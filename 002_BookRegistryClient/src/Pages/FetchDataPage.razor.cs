/*
 * Code-behind for a page that asks a weather forecast service for summaries and shows either the
 * list or an error message. OnInitialized gets the service and subscribes Window_OnKeyDown to
 * App.OnKeyDown, and OnDispose undoes both. After the page loads, On_AfterLoad_A runs the first
 * fetch in ExclusiveMaster mode, which also finishes the page-loading unlock. Later fetches start
 * from the button click or from F9. Each fetch builds its request from tomorrow's date and the two
 * checkbox values, then sets one of Summaries or PageErrorMessage and clears the other.
 */
using System;
using System.Collections.Generic;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using System.Threading.Tasks;
using CommonHelpers.WASM;
using TELRENEX;
using BookRegistry.Client.Shared;
using BookRegistry.Client.DB;

namespace BookRegistry.Client.Pages
   {
   public
 /*<AFX-ui-partial>*/
 partial /*</AFX-ui-partial>*/ class FetchDataPage : APageComponent
      {
      /////////////////////////////////////////////////////////////////////////////////////////////////////////////
      private WeatherForecastService _WeatherForecastService_;

      /// <summary>
      /// The fetch copies the two checkbox values into each request. GetDataButton is the element
      /// passed to the focus-saving scope, and it is also the button F9 clicks.
      /// </summary>
      protected AButton GetDataButton;
      protected ACheckBox WithTestDelayCBox;
      protected ACheckBox SimulateErrorCBox;

      /// <summary>
      /// These fields hold the outcome of the last fetch. Failure or abandonment sets the message
      /// and nulls Summaries, and success does the reverse.
      /// </summary>
      protected List<ForecastSummary_Item> Summaries;
      protected string PageErrorMessage;
      /////////////////////////////////////////////////////////////////////////////////////////////////////////////
      private WeatherForecastService SRV{  get =>
         _WeatherForecastService_ ??  throw ServiceInstanceDisposedError;}
         ///////////////////////////////////////////////////////////////////////////////////////////////////////////////
         ///////////////////////////////////////////////////////////////////////////////////////////////////////////////
         private static ObjectDisposedException ServiceInstanceDisposedError => throw new ObjectDisposedException("Attempt to access \"WeatherForecastService\"-instance, which has allready been disposed.");
      private static string NonBlockingPauseTooltip => "WeatherForecast-controller (action “GetForecast”) will perform non-blocking delay:\n“await Task.Delay(3000)” (in C#).";
      private static string StoredProcBehaviourTooltip => "Stored procedure [BKRG::GetWeatherForecastSummaries] will return corresponding error message"
         +" dependent on client language (EN/RU), with artificial error status (GUID).";
      //===========================================================================================================
      //
      protected override void /* AComponent. */OnDispose()
         {
         // Nulling the field makes any later SRV access throw ObjectDisposedException instead of
         // reaching a released service. Unsubscribing keeps a disposed page from reacting to F9.
         _WeatherForecastService_ = null;
         App.OnKeyDown  -= Window_OnKeyDown;

         base.OnDispose();
         }
      //-------------------------------------------------------------
      protected override void /* AComponent. */OnInitialized() => go (()=> { // [Sync]

         base.OnInitialized();  // MUST be first statement.

         _WeatherForecastService_ = GetService<WeatherForecastService>();
         App.OnKeyDown += Window_OnKeyDown;

         UnlockOnLoad = false; // This activity can well be done after initial load - and even quite informative in wait.

         }, nameof(OnInitialized));
      //-----------------------------------------------------------------------------------------------------------
      protected override void  /* APageComponent. */ On_Load() => go (()=> { // [Sync]

          WeatherForecastMI.ApplyToUI();
          Page_Prepare();

          }, nameof(On_Load));
      //-----------------------------------------------------------------------------------------------------------
      protected override async Task  /* AComponent. */ On_AfterLoad_A() => await go (async ()=> { // [Async(non-exclusive)]

             // UnlockOnLoad was set false in OnInitialized, so this first fetch passes
             // ExclusiveMaster, which makes ObtainData_A call CompletePageLoadingUnlock itself.
             await ObtainData_A(ExclusiveMode.ExclusiveMaster);

       }, nameof(On_AfterLoad_A));
      ///-----------------------------------------------------------------------------------------------------------
      private Task GetDataButton_OnClick_A() => go (async ()=> { // [Async(non-exclusive)]

               UPage.ClearSelection();
               await ObtainData_A(); // Exclusive() (with BusyIndicator) ticked by AButton.

        }, nameof(GetDataButton_OnClick_A));
      //-----------------------------------------------------------------------------------------------------------
      private void CheckBox_OnClick() => GO (()=> { // [Sync]
                                                        // Focus won't be set without manual focus lock (in handler).
            GetDataButton.Focus();

         }, nameof(CheckBox_OnClick));
      //-----------------------------------------------------------------------------------------------------------
      private void Window_OnKeyDown(KeyboardEventArgs e) => go (()=> { // [Sync]

         // A click is raised only while the button is enabled, so the shortcut cannot start a
         // fetch the button itself would refuse.
         if(UInput.IsPureKey(e, "F9") && GetDataButton.IsEnabled) GetDataButton.Click();

         }, nameof(Window_OnKeyDown));
      //-----------------------------------------------------------------------------------------------------------
      private Task ObtainData_A( int exclusive= ExclusiveMode.GenericExclusive) => Do_A(exclusive, async ()=> {

        // The using block covers the request and all result handling, so WithSaveFocus is disposed
        // on every exit path, exceptions included.
        using(ForeOperation.WithSaveFocus(GetDataButton)) {

            if(exclusive == ExclusiveMode.ExclusiveMaster) CompletePageLoadingUnlock(); // <<== In case of approaching here right after UPage.Load.

            // DateFrom is one day after local now, so 10:00 today gives 10:00 tomorrow. The
            // checkbox values are passed unchanged.
            var args = new GetWeatherForecast_Args{

               DateFrom = DateTime.Now +new TimeSpan(1, 0, 0, 0)
            ,  WithTestDelay = WithTestDelayCBox.Value
            ,  SimulateError = SimulateErrorCBox.Value
            };
            // SRV throws ObjectDisposedException here if the page was disposed before this point,
            // so no call is made on a released service.
            ServiceInvocationResult< WeatherForecast_Response> sir = await SRV.ESC_GetForecast_A(args);

            // Outcomes are checked in order: abandoned, then request error, then success. Only the
            // success branch reads Items.
            if(WasAbandoned_Notify_Deactivate(sir)) {
               //
               PageErrorMessage = "Forecast query was abandoned (cancelled by used).";
               Summaries = null;
            }
            else if(await ESC_HasRequestError_ShowError_A(sir)) {

               // Extra detail is added only when a response with a status code exists. For
               // example, a status equal to SPCommonStatuses.ArtificialError gets the formatted
               // GUID plus the artificial-error note.
               PageErrorMessage = "Forecast query has failed.\nError message is saved in busy-indicator tooltip (in top-right).";
               // [SPECIAL CASES].
               // Actually - we can show specific error-hints according to sir.ResponseNN.StatusCode.
               //
               if(sir.HasResponse && sir.ResponseNN.HasStatusCode) {

                  var status = sir.ResponseNN.Status;
                  PageErrorMessage +=$"\nStatus-code: {HGuid.Format(status)}"
                                    +$"{(status == SPCommonStatuses.ArtificialError ? " (recognized as artificial DB-error)." :"")}";
               }

               Summaries = null;
            }
            else {

               // Success replaces the list and clears any message left over from an earlier failed
               // or abandoned fetch.
               Summaries = sir.ResponseNN.Items;
               PageErrorMessage = null;
            }
          }

        },  nameof(ObtainData_A));
      }//Class
   }//Namespace
