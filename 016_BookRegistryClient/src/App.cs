/*
 * Hosts the single root component and a set of static entry points that browser script calls
 * through DotNet.invokeMethodAsync. Rendering emits one markup block, either the packed layout or
 * a placeholder comment. RefreshMarkup re-renders that block on demand, and the navigation menu
 * items call it from ApplyToUI. Configuration is fetched once from appsettings.json and then sets
 * the UI language and service properties. Focus and keyboard notifications from the page are
 * rebuilt into .NET arguments and passed to two listener sets per event: synchronous handlers
 * first, then awaited asynchronous ones. Disposing the component closes the static Session.
 */
using CommonHelpers.WASM;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace BookRegistry.Client
{
    public class App: AComponent, IDisposable
    {
        #region Fields

        /// <summary>
        /// When true, BuildRenderTree emits only a placeholder HTML comment instead of the packed
        /// layout; nothing in this class sets it to true.
        /// </summary>
        protected bool ExcludeAppMarkup = false;

        #endregion // Fields
        #region Constructors

        public App() { }

        #endregion // Constructors
        #region Methods (component life-cycle)

        protected override void OnInitialized()
        {
        }

        #endregion // Methods (component life-cycle)

        #region Members (markup)

        /// <summary>
        /// Adds the whole UI as one raw markup frame at sequence 0, so the layout string is handled
        /// as a single unit rather than as separate elements.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        => __builder.This(_ => _
        .s(b => b.AddMarkupContent(0, ExcludeAppMarkup ? "<!-- default app markup -->" : Program.packedLayout))
        ).NoReturn()
        ;

        #endregion // Members (markup)

        #region Methods

        /// <summary>
        /// Re-renders the current App by calling StateHasChanged on it, which re-runs
        /// BuildRenderTree. It throws InvalidOperationException when no current App is found and
        /// otherwise returns true.
        /// </summary>
        public static bool RefreshMarkup()
        {
            var current = Current.ArgNotNull();
            if (current is null)
                throw new InvalidOperationException("Current application not found.");
            else current.StateHasChanged();
            return true;
        }
        /// <summary>
        /// Target of each navigation menu link's onclick script; moves the router to href without a
        /// full page load.
        /// </summary>
        [JSInvokable] public static void wasm_Brivomex_PerformNavigation(string href) => Navigation.NavigateTo(href);
        /// <summary>
        /// Reloads the page through the browser's location.reload, which restarts the WebAssembly
        /// app and drops all static state held here.
        /// </summary>
        [JSInvokable] public static async Task wasm_Brivomex_ReloadPage_A()
        {
            await JS.InvokeVoidAsync("location.reload");
        }
        /// <summary>
        /// Lets script cancel the pending operation by calling
        /// wasm_Brivomex_PendingOperationCancellationA synchronously.
        /// </summary>
        [JSInvokable] public static void wasm_Brivomex_CancelPendingOperation() => wasm_Brivomex_PendingOperationCancellationA.Call();

        /// <summary>
        /// Shared HTTP client of the WebAssembly host; configuration is read through it.
        /// </summary>
        protected static HttpClient HTTP => WasmProgram.Http;
        /// <summary>
        /// Null until TryLoadConfiguration succeeds; once it is set, later calls return immediately
        /// without reading the file again.
        /// </summary>
        public static AppConfig? Configuration { get; private set; } = null;
        /// <summary>
        /// Holds the message of the last failed load; it is cleared whenever a call finds a loaded
        /// configuration.
        /// </summary>
        public static string? ConfigurationError { get; private set; } = null;
        /// <summary>
        /// Loads the client configuration once and applies its effects in order: the language from
        /// the file, an optional copy of properties into ServiceBaseHelper, then the resolved
        /// localization. Returns false only when fetching or parsing appsettings.json throws;
        /// Configuration stays null in that case, so the next call tries again.
        /// </summary>
        public static async Task<bool> TryLoadConfiguration(bool copyProperties = true)
        {
            if (Configuration is not null)
            {
                ConfigurationError = null;
                return true;
            }
            // Any failure, such as a missing file or invalid JSON, becomes ConfigurationError text
            // instead of an exception escaping.
            try { Configuration = await HTTP.ReadAs_JSON_A<AppConfig>("appsettings.json"); }
            catch (Exception error2) { ConfigurationError = $"{ErrorMessages.Error_ClientConfiguration} Reason: {error2.Message}."; return false; }
            // Configuration is non-null here because the read above succeeded. The language from
            // the file is stored in WasmProgram.Language, so it is the value the parsing step
            // below sees.
            if (Utilities.IsNotTheDefault(App.Configuration.Query))
                Program.UseLanguage(App.Configuration.Query.Language);
            // Pass false to load the configuration without copying its properties.
            if (copyProperties)
                ServiceBaseHelper.CopyProperties(App.Configuration!);

            // When parsing yields a default value, for example because no language was ever set,
            // the default localization language is used instead.
            string? language = Utilities.TryParseLocalizationLanguage(WasmProgram.Language);
            if (Utilities.IsTheDefault(language))
                language = XLocalization.DefaultLanguage;
            // The chosen localization becomes current before true is returned, so text looked up
            // after a successful load uses it.
            language.GetLocalization().AssignAsCurrent();
            return true;
        }
        #endregion // Methods

        #region Members (focus-related)

        #region (public static) FocusChanged

        /// <summary>
        /// Synchronous listeners for focus changes, reached through the FocusChanged event
        /// accessors; asynchronous listeners go in FocusChangedA instead.
        /// </summary>
        private static readonly HListSet_Action focusChanged = new HListSet_Action();
        /// <summary>
        /// <para>Synchronous version is also supported. Use 'FocusChanged' event, instead, if your listeners are synchronous.</para>
        /// </summary>
        public static readonly HListSet<Func<Task>> FocusChangedA = new HListSet<Func<Task>>();

        /// <summary>
        /// Custom accessors keep handlers in the focusChanged set, so subscribing and unsubscribing
        /// go through that set's Add and Remove.
        /// </summary>
        public static event Action FocusChanged { add => focusChanged.Add(value); remove => focusChanged.Remove(value); }

        #endregion // FocusChanged

        #region (public static) FocusBlur

        private static readonly HListSet_Action focusBlur = new HListSet_Action();
        /// <summary>
        /// <para>Synchronous version is also supported. Use 'FocusBlur' event, instead, if your listeners are synchronous.</para>
        /// </summary>
        public static readonly HListSet<Func<Task>> FocusBlurA = new HListSet<Func<Task>>();

        public static event Action FocusBlur { add => focusBlur.Add(value); remove => focusBlur.Remove(value); }

        #endregion // FocusBlur

        #region (public static) OnKeyDown

        private static readonly HListSet_Action<KeyboardEventArgs> onKeyDown = new HListSet_Action<KeyboardEventArgs>();
        /// <summary>
        /// <para>Synchronous version is also supported. Use 'OnKeyDown' event, instead, if your listeners are synchronous.</para>
        /// </summary>
        public static readonly HListSet<Func<KeyboardEventArgs, Task>> OnKeyDownA = new HListSet<Func<KeyboardEventArgs, Task>>();

        public static event Action<KeyboardEventArgs> OnKeyDown { add => onKeyDown.Add(value); remove => onKeyDown.Remove(value); }

        #endregion // OnKeyDown

        #region (public static) OnKeyUp

        private static readonly HListSet_Action<KeyboardEventArgs> onKeyUp = new HListSet_Action<KeyboardEventArgs>();
        /// <summary>
        /// <para>Synchronous version is also supported. Use 'OnKeyUp' event, instead, if your listeners are synchronous.</para>
        /// </summary>
        public static readonly HListSet<Func<KeyboardEventArgs, Task>> OnKeyUpA = new HListSet<Func<KeyboardEventArgs, Task>>();

        public static event Action<KeyboardEventArgs> OnKeyUp { add => onKeyUp.Add(value); remove => onKeyUp.Remove(value); }

        #endregion // OnKeyUp

        /// <summary>
        /// Entry point for script that does not wait: it starts the async dispatch, discards the
        /// task and returns before the asynchronous listeners finish.
        /// </summary>
        [JSInvokable] public static void wasm_App_FocusChanged() => _ = wasm_App_FocusChanged_A();
        /// <summary>
        /// Runs the synchronous focus listeners first, then awaits the asynchronous ones, so script
        /// that awaits this call resumes only after both sets complete.
        /// </summary>
        [JSInvokable] public static async Task wasm_App_FocusChanged_A()
        {
            focusChanged.Call();
            await FocusChangedA.Call_A();
        }

        /// <summary>
        /// Same pattern as the focus-change pair, applied to focus loss.
        /// </summary>
        [JSInvokable] public static void wasm_App_FocusBlur() => _ = wasm_App_FocusBlur_A();
        [JSInvokable] public static async Task wasm_App_FocusBlur_A()
        {
            focusBlur.Call();
            await FocusBlurA.Call_A();
        }

        // https://developer.mozilla.org/en-US/docs/Web/API/KeyboardEvent
        [JSInvokable]
        public static void wasm_App_OnKeyDown(bool altKey, string code, bool ctrlKey, string key, float location, bool metaKey, bool repeat, bool shiftKey, string type)
        {
            // Rebuilds the browser KeyboardEvent fields, which arrive as separate arguments, into
            // a KeyboardEventArgs for .NET listeners.
            var keyboardEventArgs = new KeyboardEventArgs();
            /* public */keyboardEventArgs.AltKey = altKey;
            /* public */keyboardEventArgs.Code = code;
            /* public */keyboardEventArgs.CtrlKey = ctrlKey;
            /* public */keyboardEventArgs.Key = key;
            /* public */keyboardEventArgs.MetaKey = metaKey;
            /* public */keyboardEventArgs.Repeat = repeat;
            /* public */keyboardEventArgs.ShiftKey = shiftKey;
            /* public */keyboardEventArgs.Type = type;
            // Only synchronous key-down listeners run here. The OnKeyDownA set is reached only
            // through wasm_App_OnKeyDown_A, whereas the synchronous focus entry points also start
            // their async set.
            onKeyDown.Call(keyboardEventArgs);
        }
        [JSInvokable]
        public static async Task wasm_App_OnKeyDown_A(bool altKey, string code, bool ctrlKey, string key, float location, bool metaKey, bool repeat, bool shiftKey, string type)
        {
            var keyboardEventArgs = new KeyboardEventArgs();
            /* public */keyboardEventArgs.AltKey = altKey;
            /* public */keyboardEventArgs.Code = code;
            /* public */keyboardEventArgs.CtrlKey = ctrlKey;
            /* public */keyboardEventArgs.Key = key;
            /* public */keyboardEventArgs.MetaKey = metaKey;
            /* public */keyboardEventArgs.Repeat = repeat;
            /* public */keyboardEventArgs.ShiftKey = shiftKey;
            /* public */keyboardEventArgs.Type = type;
            onKeyDown.Call(keyboardEventArgs);
            // Asynchronous key-down listeners run after the synchronous ones and receive the same
            // argument object.
            await OnKeyDownA.Call_A(keyboardEventArgs);
        }

        // https://developer.mozilla.org/en-US/docs/Web/API/KeyboardEvent
        [JSInvokable]
        public static void wasm_App_OnKeyUp(bool altKey, string code, bool ctrlKey, string key, float location, bool metaKey, bool repeat, bool shiftKey, string type)
        {
            var keyboardEventArgs = new KeyboardEventArgs();
            /* public */keyboardEventArgs.AltKey = altKey;
            /* public */keyboardEventArgs.Code = code;
            /* public */keyboardEventArgs.CtrlKey = ctrlKey;
            /* public */keyboardEventArgs.Key = key;
            /* public */keyboardEventArgs.MetaKey = metaKey;
            /* public */keyboardEventArgs.Repeat = repeat;
            /* public */keyboardEventArgs.ShiftKey = shiftKey;
            /* public */keyboardEventArgs.Type = type;
            // As with key-down, this synchronous entry point notifies only the synchronous key-up
            // listeners.
            onKeyUp.Call(keyboardEventArgs);
        }
        [JSInvokable]
        public static async Task wasm_App_OnKeyUp_A(bool altKey, string code, bool ctrlKey, string key, float location, bool metaKey, bool repeat, bool shiftKey, string type)
        {
            var keyboardEventArgs = new KeyboardEventArgs();
            /* public */keyboardEventArgs.AltKey = altKey;
            /* public */keyboardEventArgs.Code = code;
            /* public */keyboardEventArgs.CtrlKey = ctrlKey;
            /* public */keyboardEventArgs.Key = key;
            /* public */keyboardEventArgs.MetaKey = metaKey;
            /* public */keyboardEventArgs.Repeat = repeat;
            /* public */keyboardEventArgs.ShiftKey = shiftKey;
            /* public */keyboardEventArgs.Type = type;
            onKeyUp.Call(keyboardEventArgs);
            await OnKeyUpA.Call_A(keyboardEventArgs);
        }

        #endregion // Members (focus-related)

        #region Methods (routing)

        /// <summary>
        /// The page that APageComponent holds as current (null before any page initializes).
        /// </summary>
        public static APageComponent? CurrentPage => APageComponent.CurrentPage;
        /// <summary>
        /// False when no page has initialized yet, because a null CurrentPage fails the type test.
        /// </summary>
        public static bool IsOnHomePage => CurrentPage is HomePage;
        public static bool IsOnAuthorizationPage => CurrentPage is AuthorizationPage;

        #endregion // Methods (routing)

        /// <summary>
        /// Disposing the app also ends the client-side session, clearing the user and role held in
        /// Session.
        /// </summary>
        void IDisposable.Dispose() => Session.Close();
    }

    /// <summary>
    /// Shape of appsettings.json as read by TryLoadConfiguration; Query and its Language may be
    /// absent and then stay null.
    /// </summary>
    public class AppConfig
    {
        public AppConfig_Query? Query { get; set; } = null;
    }
    public class AppConfig_Query
    {
        public string? Language { get; set; } = null;
    }
}
