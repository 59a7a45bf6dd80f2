/*
 * Acts as the root Blazor component: it renders the Router, with AuthorizeRouteView under
 * MainLayout for found routes and NotFoundLayout otherwise, followed by footer markup.
 * OnInitialized stores the live component in the static _Instance_ and Dispose clears it.
 * RefreshMarkup and the JS reload request use that stored instance to rebuild all markup.
 * JSInvokable static methods relay JavaScript navigation, reload, cancellation, focus and keyboard
 * calls to static events and HListSet callback lists. TryLoadConfiguration fetches appconfig.json
 * and derives QueryLanguage and Locale from it.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Net.Http;
using System.Net.Http.Json;
using System.Reflection;
using System.Threading.Tasks;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.WebAssembly.Http;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.JSInterop;

using CommonHelpers.WASM;

using TELRENEX;
using BookRegistry.Client.Pages;
using BookRegistry.Client.Shared;

namespace BookRegistry.Client
{
   /// <summary>
   ///    The Principal Compoonent of Application.
   /// </summary>
   public class App: AComponent, IDisposable
   {
      #region Classes

      #endregion // Classes

      #region Fields

      /// <summary>
      /// While true, BuildRenderTree emits nothing; DoRefreshMarkup sets it and then clears it, so
      /// a render that sees it set drops the whole application tree.
      /// </summary>
      protected bool ExcludeAppMarkup;

      /// <summary>
      /// Holds the live App component: assigned in OnInitialized and cleared in Dispose.
      /// RefreshMarkup and Instance read it, so both only succeed between those two calls.
      /// </summary>
      static App? _Instance_;

      #endregion // Fields

      #region Static Properties

      static NavigationManager NavManager => Services.NavigationManager;

      /// <summary>
      /// Raw language text from the configuration. Only TryLoadConfiguration sets it, after a
      /// successful load with copyProperties true; it is null when the file has no Query section or
      /// no Language.
      /// </summary>
      internal static string? QueryLanguage { get; private set; }

      /// <summary>
      /// Always set together with QueryLanguage via GetAppLocale; until then it keeps the enum's
      /// default value.
      /// </summary>
      internal static AppLocale Locale { get; private set; }

      /// <summary>
      ///    <b><font color="red">ATTENTION</font></b>: this method has to be called by components only in their
      ///    &lt;render&gt;-method for causing the refreshing of all display markup of the Application.
      /// </summary>
      /// <returns>Value, depending of success status.</returns>
      public static bool RefreshMarkup()
      {
         // The field is copied to a local so that the null check and the call below act on the
         // same reference.
         App? thisInstance = _Instance_;
         // Before OnInitialized or after Dispose, this reports false instead of throwing the way
         // the Instance property does.
         if( thisInstance == null )
            return false;

         thisInstance.DoRefreshMarkup();
         return true;
      }

      /* ==================================================================== */

      #region JS-to-WASM Navigation-requests

      /// <summary>
      /// For calling from JS.
      /// </summary>
      [JSInvokable]
      public static void wasm_Brivomex_PerformNavigation( string href ) => go_static_nt( MethodBase.GetCurrentMethod()!, () =>
      {
         // No explicit testing of App.Instance has been made.

         NAV.NavigateTo( href.NN() );
      });

      /// <summary>
      /// For calling from JS.
      /// </summary>
      [JSInvokable]
      public static Task wasm_Brivomex_ReloadPage_A() => go_static_nt( MethodBase.GetCurrentMethod()!, async () =>
      {
         // Same as previous: App.Instance may be null.

         ExclusiveLock.SetExplicit();
         ExclusiveLock.NeutralizeInstances();
         UInputBlocking.Block( true );
         UInputBlocking.NeutralizeInstances();
         UComponentBase.SetEscapeRequested();
         // The page reset and the markup rebuild below run only after this wait completes, so they
         // follow any operation that was still in progress.
         await Exclusive.WaitOperation_A();

         APageComponent.ResetCurrentPage();
         // Instance throws InvalidOperationException when no App is registered, so this step needs
         // OnInitialized to have run.
         Instance.DoRefreshMarkup();
      });

      /// <summary>
      /// For calling from JS.
      /// </summary>
      [JSInvokable]
      public static void wasm_Brivomex_CancelPendingOperation() => go_static( MethodBase.GetCurrentMethod()!, () =>
      {
         // Same as previous: App.Instance may be null
         UCircuit.CancelExclusiveOperation();
      });

      #endregion // JS-to-WASM Navigation-requests

      #endregion // Static Properties

      #region Instance Methods

      /// <summary>
      /// Builds the menu HTML from the listed items in this order, with the divider placed just
      /// before the error item, and hands it to UBrivomex.Initialize before the component registers
      /// itself.
      /// </summary>
      protected override void OnInitialized() => go( () =>
      {
         // The debug flag is passed to JavaScript first, before any other JS call made from this
         // method.
         if( Program.IsDebugConfiguration )
            JS.Invoke( "App_SpecifyIsDebugConfiguration" );

         UBrivomex.Initialize( HTextBuilder.CombineLines
         (
            HomeMI.HTML(),
            AuthorizationMI.HTML(),
            WeatherForecastMI.HTML(),
            AboutMI.HTML(),
            NavMenuItem.DividerHtml,
            ErrorMI.HTML()
         ));

         // From this point RefreshMarkup returns true and Instance stops throwing.
         _Instance_ = this;

         // Dispose removes this subscription; until then the event keeps a reference to this
         // component through the instance-method handler.
         NavManager.LocationChanged += LocationChanged;
         base.OnInitialized();

         // The screen part of App.razor (menu etc) is initially blocked and will be unblocked
         // automatically due to the first LocationChanged event, or by APageComponent.ResetCurrentPage.
         UInputBlocking.Block( true );
         JS.Invoke( "App_RegisterEvents" );
      }
      );

      /// <summary>
      /// Throwing accessor for code that needs the App to exist. RefreshMarkup is the path that
      /// does not throw.
      /// </summary>
      internal static App Instance
      {
         get
         {
            App? thisInstance = _Instance_;
            if( thisInstance == null )
               throw new InvalidOperationException( "Instance of \"App\"-class has not been yet created." );
            return thisInstance;
         }
      }

      /* ==================================================================== */

      #region IDisposable Support

      void IDisposable.Dispose() => go( () =>
      {
         // Unsubscribes before clearing the field, so after disposal RefreshMarkup returns false
         // and no location events reach this component.
         NavManager.LocationChanged -= LocationChanged;
         _Instance_ = null;
      }
      );

      #endregion // IDisposable Support

      #endregion // Instance Methods

      #region Utilities

      /// <summary>
      /// Requests one render with ExcludeAppMarkup set and one with it cleared. The flag is false
      /// again when the method returns, so later renders emit the full tree.
      /// </summary>
      void DoRefreshMarkup()
      {
         ExcludeAppMarkup = true;
         StateHasChanged();
         ExcludeAppMarkup = false;
         StateHasChanged();
      }

      /// <summary>
      /// Runs on every navigation: it prints the new location to the debug console and then
      /// notifies UBrivomex.
      /// </summary>
      void LocationChanged( object? sender, LocationChangedEventArgs e ) =>
         go( () =>
         {
            DebugConsole.Print( e.Location );
            UBrivomex.LocationChanged();
         }
      );

      /// <summary>
      /// HttpClient-object, available for any client component.
      /// </summary>
      protected static HttpClient HTTP => Services.HttpClient;
      
      /// <summary>
      /// Content of configuration file (wwwroot/appconfig.json), if successfully loaded.
      /// </summary>
      public static AppConfig Configuration { get; private set; } = null!;

      /// <summary>
      /// Exception message, if operation failed.
      /// </summary>
      public static string? ConfigurationError { get; private set; }

      /// <summary>
      /// Loading of configuration file (appconfig.json) from wwwroot.
      /// </summary>
      /// <param name="copyProperties">
      /// Indicates whether the properties available to <b>Program</b>-class should be explicitly
      /// set from the loaded configuration.
      /// </param>
      /// <returns>true for success, otherwise - false.</returns>
      public static async Task<bool> TryLoadConfiguration( bool copyProperties = true )
      {
         AppConfig? cfg;        

         try
         {
            // The relative name is resolved by the HttpClient. A null body is turned into an
            // HUnsuccessException, so that the catch below handles it in the same way as a
            // transport or JSON failure.
            cfg = await HTTP.GetFromJsonAsync<AppConfig>( "appconfig.json" ) ?? throw new
               HUnsuccessException( "Web-server returned null on request of configuration file." );
         }
         catch( Exception e ) // not only HttpRequestException, but also JSON-conversion exceptions
         {
            // On failure the error text is kept for callers, and QueryLanguage and Locale keep
            // whatever values they held before.
            Configuration = null!;
            ConfigurationError = e.GetErrorMessage();

            UConsole.PrintError( "=== Configuration loading has failed: ===\n{0}", ConfigurationError );
            return false;
         }

         // A successful load replaces the previous configuration and clears any earlier error.
         Configuration = cfg;
         ConfigurationError = null;
         Console.WriteLine( "App.configuration has been loaded successfully." );

         if( copyProperties )
         {
            // Query can be absent from the JSON despite its non-null initializer, so a missing
            // section gives a null language, which maps to AppLocale.Neutral.
            string? language = cfg.Query?.Language;

            QueryLanguage = language;
            Locale = GetAppLocale( language );

            Console.WriteLine( "Query language: {0}", QueryLanguage );
            Console.WriteLine( "App.locale: {0}", Locale );
         }

         return true; // Hooray!
      }

      /// <summary>
      /// The match ignores case because the text is upper-cased first. For example, "ru" becomes
      /// "RU" and maps to RU, "de" falls through to Neutral, and null returns Neutral at once.
      /// </summary>
      static AppLocale GetAppLocale( string? language )
      {
         if( language == null )
            return AppLocale.Neutral;

         switch( language?.ToUpper() )
         {
            case "EN":
               return AppLocale.EN;
            case "RU":
               return AppLocale.RU;
         }
         return AppLocale.Neutral;
      }

      #endregion // Utilities

      #region JS-to-WASM events

      /// <summary>
      /// Each JS notification has two entry points: a synchronous one that raises this event and an
      /// _A one that runs the callbacks registered in the matching HListSet.
      /// </summary>
      public static event Action? FocusChanged;
      public static readonly HListSet<Func<Task>> FocusChangedA = new HListSet<Func<Task>>();

      /// <summary>
      /// For calling from JS.
      /// </summary>
      [JSInvokable]
      public static void wasm_App_FocusChanged() => go_static_nt( MethodBase.GetCurrentMethod()!, () =>
      {
         // With no subscribers the event is null, and the call does nothing.
         FocusChanged?.Invoke();
      });

      /// <summary>
      /// For calling from JS.
      /// </summary>
      [JSInvokable]
      public static Task wasm_App_FocusChanged_A() => go_static_nt( MethodBase.GetCurrentMethod()!, async () =>
      {
         if( FocusChangedA != null )
         {
            // The callbacks run in the enumeration order of the HListSet.
            foreach( var callbackA in FocusChangedA )
            {
               callbackA();
            }
         }
         // Task.Delay(0) returns an already completed task, so the method finishes right after the
         // loop.
         await Task.Delay( 0 );
      });


      public static event Action? FocusBlur;
      public static readonly HListSet<Func<Task>> FocusBlurA = new HListSet<Func<Task>>();

      /// <summary>
      /// For calling from JS.
      /// </summary>
      [JSInvokable]
      public static void wasm_App_FocusBlur() => go_static_nt( MethodBase.GetCurrentMethod()!, () =>
      {
         FocusBlur?.Invoke();
      });

      /// <summary>
      /// For calling from JS.
      /// </summary>
      [JSInvokable]
      public static Task wasm_App_FocusBlur_A() => go_static_nt( MethodBase.GetCurrentMethod()!, async () =>
      {
         if( FocusBlurA != null )
         {
            foreach( var callbackA in FocusBlurA )
            {
               callbackA();
            }
         }
         await Task.Delay( 0 );
      });

      public static event Action<KeyboardEventArgs>? OnKeyDown;
      public static readonly HListSet<Func<KeyboardEventArgs, Task>> OnKeyDownA = new HListSet<Func<KeyboardEventArgs, Task>>();
      
      /// <summary>
      /// For calling from JS.
      /// </summary>
      [JSInvokable]
      public static void wasm_App_OnKeyDown
      (
         bool   altKey,
         string code,
         bool   ctrlKey,
         string key,
         float  location,
         bool   metaKey,
         bool   repeat,
         bool   shiftKey,
         string type
      ) => go_static_nt( MethodBase.GetCurrentMethod()!, () =>
      {
         // Any null strings from JavaScript become empty strings, because the KeyboardEventArgs
         // fields are filled in directly.
         OnKeyDown?.Invoke( new KeyboardEventArgs
         {
            AltKey    = altKey,
            Code      = code ?? string.Empty,
            CtrlKey   = ctrlKey,
            Key       = key ?? string.Empty,
            Location  = location,
            MetaKey   = metaKey,
            Repeat    = repeat,
            ShiftKey  = shiftKey,
            Type      = type ?? string.Empty
         });
      });

      /// <summary>
      /// For calling from JS.
      /// </summary>
      [JSInvokable]
      public static Task wasm_App_OnKeyDown_A
      (
         bool   altKey,
         string code,
         bool   ctrlKey,
         string key,
         float  location,
         bool   metaKey,
         bool   repeat,
         bool   shiftKey,
         string type
      ) => go_static_nt( MethodBase.GetCurrentMethod()!, async () =>
      {
         if( OnKeyDownA != null )
         {
            foreach( var callbackA in OnKeyDownA )
            {
               // A fresh KeyboardEventArgs is built for each callback, so changes one callback
               // makes to its argument do not reach the next one.
               KeyboardEventArgs e = new KeyboardEventArgs
               {
                  AltKey    = altKey,
                  Code      = code ?? string.Empty,
                  CtrlKey   = ctrlKey,
                  Key       = key ?? string.Empty,
                  Location  = location,
                  MetaKey   = metaKey,
                  Repeat    = repeat,
                  ShiftKey  = shiftKey,
                  Type      = type ?? string.Empty
               };

               callbackA( e );
            }
         }
         await Task.Delay( 0 );
      });

      
      public static event Action<KeyboardEventArgs>? OnKeyUp;
      public static readonly HListSet<Func<KeyboardEventArgs, Task>> OnKeyUpA = new HListSet<Func<KeyboardEventArgs, Task>>();
      
      /// <summary>
      /// For calling from JS.
      /// </summary>
      [JSInvokable]
      public static void wasm_App_OnKeyUp
      (
         bool   altKey,
         string code,
         bool   ctrlKey,
         string key,
         float  location,
         bool   metaKey,
         bool   repeat,
         bool   shiftKey,
         string type
      ) => go_static_nt( MethodBase.GetCurrentMethod()!, () =>
      {
         OnKeyUp?.Invoke( new KeyboardEventArgs
         {
            AltKey    = altKey,
            Code      = code ?? string.Empty,
            CtrlKey   = ctrlKey,
            Key       = key ?? string.Empty,
            Location  = location,
            MetaKey   = metaKey,
            Repeat    = repeat,
            ShiftKey  = shiftKey,
            Type      = type ?? string.Empty
         });
      });
      
      /// <summary>
      /// For calling from JS.
      /// </summary>
      [JSInvokable]
      public static Task wasm_App_OnKeyUp_A
      (
         bool   altKey,
         string code,
         bool   ctrlKey,
         string key,
         float  location,
         bool   metaKey,
         bool   repeat,
         bool   shiftKey,
         string type
      ) => go_static_nt( MethodBase.GetCurrentMethod()!, async () =>
      {
         if( OnKeyUpA != null )
         {
            foreach( var callbackA in OnKeyUpA )
            {
               KeyboardEventArgs e = new KeyboardEventArgs
               {
                  AltKey    = altKey,
                  Code      = code ?? string.Empty,
                  CtrlKey   = ctrlKey,
                  Key       = key ?? string.Empty,
                  Location  = location,
                  MetaKey   = metaKey,
                  Repeat    = repeat,
                  ShiftKey  = shiftKey,
                  Type      = type ?? string.Empty
               };

               callbackA( e );
            }
         }
         await Task.Delay( 0 );
      });

      #endregion // JS-to-WASM events

      #region Current Page

      /// <summary>
      /// Delegates to APageComponent. The two flags below test the type of that page.
      /// </summary>
      public static APageComponent CurrentPage => APageComponent.CurrentPage;

      public static bool IsOnHomePage => CurrentPage is HomePage;

      public static bool IsOnAuthorizationPage => CurrentPage is AuthorizationPage;

      #endregion // Current Page

      #region Rendering

      /// <summary>
      /// Hand-built render tree for the Router. The sequence numbers are fixed per source position
      /// and are what Blazor uses to diff renders, so each must stay constant and unique.
      /// </summary>
      protected override void BuildRenderTree( RenderTreeBuilder builder )
      {
         try
         {
            if( !ExcludeAppMarkup )
            {
               // Template for matched routes: AuthorizeRouteView receives the RouteData and uses
               // MainLayout as its default layout.
               RenderFragment<RouteData> found = routeData => foundBuilder =>
               {
                  foundBuilder.OpenComponent<AuthorizeRouteView>( 3 );
                  foundBuilder.AddAttribute( 4, "RouteData", routeData );
                  foundBuilder.AddAttribute( 5, "DefaultLayout", typeof( MainLayout ));
                  foundBuilder.CloseComponent();
               };

               RenderFragment notFoundContent = contentBuilder =>
                  contentBuilder.AddMarkupContent( 10, "\r\n         Specified WEB-page does not exist.\r\n      " );

               // Template for unmatched routes: a LayoutView with NotFoundLayout that wraps the
               // static message above.
               RenderFragment notFound = notFoundBuilder =>
               {
                  notFoundBuilder.OpenComponent<LayoutView>( 7 );
                  notFoundBuilder.AddAttribute( 8, "Layout", typeof( NotFoundLayout ));
                  notFoundBuilder.AddAttribute( 9, "ChildContent", notFoundContent );
                  notFoundBuilder.CloseComponent();
               };

               builder.OpenComponent<Router>( 0 );
               builder.AddAttribute( 1, "AppAssembly", typeof( Program ).Assembly );
               builder.AddAttribute( 2, "Found", found );
               builder.AddAttribute( 6, "NotFound", notFound );
               builder.CloseComponent();

               // The footer is emitted after the Router and outside any layout, so it appears on
               // every page, including not-found pages.
               builder.AddMarkupContent( 11, "\r\n<hr id=\"brivomex_PageFooterHR\">\r\n" );
               builder.AddMarkupContent( 12, "<div id=\"brivomex_PageFooterDIV\"><abbr style=\"text-decoration: none\" title=\"&copy; Example Author, 2020\">&copy; Example Author, 2020</abbr></div>" );
            }
         }
         catch( Exception e )
         {
            // Any exception from building the tree goes to ProcessRenderingError, together with
            // the concrete component type.
            UComponentBase.ProcessRenderingError( GetType(), e, false );
         }
      }

      #endregion // Rendering
   }
}
