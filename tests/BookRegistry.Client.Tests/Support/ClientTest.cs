using System.Reflection;
using Bunit;
using BookRegistry.Client.Pages;
using BookRegistry.Client.Shared;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.JSInterop;
using Newtonsoft.Json.Linq;
using TELRENEX;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace BookRegistry.Client.Tests.Support;

/// <summary>
/// The client as Program.Main composes it (services, static locators, configuration), with the
/// server and the page script replaced by FakeServer and FakeBrowser; App is rendered as the root.
/// </summary>
public abstract class ClientTest : BunitContext, Xunit.IAsyncLifetime
{
   Task Xunit.IAsyncLifetime.InitializeAsync() => Task.CompletedTask;

   /// <summary>
   /// The rendered components (and so the pages, which count themselves) are disposed before the
   /// next test starts.
   /// </summary>
   Task Xunit.IAsyncLifetime.DisposeAsync() => DisposeAsync().AsTask();

   protected readonly FakeServer Server = new();
   protected readonly FakeBrowser Browser = new();
   protected readonly List<JObject> Books = new();
   static readonly TimeSpan Patience = TimeSpan.FromSeconds(20);

   protected static readonly Guid Author1 = new("00000000-0000-0000-0000-000000000001"), Category1 = new("00000000-0000-0000-0000-000000000011"),
      Genre1 = new("00000000-0000-0000-0000-000000000021"), Publisher1 = new("00000000-0000-0000-0000-000000000031"), Series1 = new("00000000-0000-0000-0000-000000000041");

   protected ClientTest()
   {
      // The static locators cache what the previous test's services gave, and the page frame
      // (UBrivomex) keeps the state of the previous page: both start as a page load has them.
      foreach (var type in new[] { typeof(ServicesAFX), typeof(BookRegistry.Client.Services), typeof(UBrivomex) })
         foreach (var field in type.GetFields(BindingFlags.Static | BindingFlags.NonPublic).Where(f => !f.IsInitOnly))
            field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
      typeof(UBrivomex).GetField("m_HasProblemIndication", BindingFlags.Static | BindingFlags.NonPublic)!.SetValue(null, true);

      Services.AddSingleton<IJSRuntime>(Browser);
      // Program.Main:
      Services.AddOptions();
      Services.AddAuthorizationCore();
      Services.AddScoped<AuthenticationStateProvider, CustomAuthStateProvider>();
      Services.AddSingleton<HomeService>();
      Services.AddSingleton<UserAuthorizationService>();
      Services.AddSingleton<WeatherForecastService>();
      Services.AddSingleton(sp => (IJSInProcessRuntime)sp.GetRequiredService<IJSRuntime>());
      Services.AddTransient(sp => new HttpClient(Server, disposeHandler: false) { BaseAddress = new Uri("http://localhost/") });
      BookRegistry.Client.Services.SpecifyProvider(Services);
      ServicesAFX.SpecifyProvider(Services);
      App.TryLoadConfiguration(copyProperties: true).GetAwaiter().GetResult();
      Session.Close();
      UBreakdown.ResetErrorInfo();

      Books.Add(Book("Tolstoy: War and Peace", "978-0-14", 1869));
      Server.Routes["GetBookSelectionCollections"] = _ => FakeServer.Ok(new
      {
         Authors = new[] { new { ID = Author1, Name = "Tolstoy" } },
         Categories = new[] { new { ID = Category1, Name = "Novel" } },
         Genres = new[] { new { ID = Genre1, Name = "Epic", CategoryId = Category1 } },
         Publishers = new[] { new { ID = Publisher1, Name = "Penguin" } },
         Series = new[] { new { ID = Series1, Name = "Classics" } }
      });
      Server.Routes["UserAuthorization/AuthorizeUser"] = args => (string)args["Password"] == "12345"
         ? FakeServer.Ok(new
         {
            AccessToken = Token("access-1", AccessTokenLifetime), RefreshToken = Token("refresh-1", TimeSpan.FromHours(8)),
            RoleName = "General", LoginUtc = DateTime.UtcNow,
            UserInfo = new { LoginName = (string)args["LoginName"], FirstName = "Ivan", LastName = "Petrov", SecondName = "", Initials = "I.P.",
                             IsActiveUser = true, IsAdministrator = false, RegistrationUtc = new DateTime(2020, 1, 1) }
         })
         : FakeServer.Error("Wrong user name or password.");
      Server.Routes["UserAuthorization/RefreshTokens_General"] = args => FakeServer.Ok(new
      {
         AccessToken = Token("access-2", TimeSpan.FromHours(1)), RefreshToken = (bool)args["GenerateBothTokens"] ? Token("refresh-2", TimeSpan.FromHours(8)) : null
      });
      Server.Routes["SelectBooks"] = args => FakeServer.Ok(new
      {
         response_Items = Books.Where(b => ((string)b["Name"]).Contains((string)args["NamePart"] ?? "")).ToArray()
      });
   }

   /// <summary>
   /// Lifetime of the access tokens that AuthorizeUser hands out.
   /// </summary>
   protected TimeSpan AccessTokenLifetime = TimeSpan.FromHours(1);

   static object Token(string jwt, TimeSpan lifetime)
      => new { EncodedJwt = jwt, ExpirationUtc = DateTime.UtcNow + lifetime, IdentityName = "user1", RoleName = "General" };

   /// <summary>
   /// Logs in on the authorization page, which returns to the home page.
   /// </summary>
   protected void LogIn(IRenderedComponent<App> app, string password = "12345")
   {
      Navigate(app, "authorization");
      Type(app.FindComponents<AEditBox>()[0], "user1");
      Type(app.FindComponents<AEditBox>()[1], password);
      Click(app, "#pg_authorization_OpenSessionBUTTON");
   }

   protected static JObject Book(string name, string isbn, int? year) => JObject.FromObject(new
   {
      ID = Guid.NewGuid(), Name = name, ISBN = isbn, ReleaseYear = year, Description = "",
      AuthorId = Author1, AuthorName = "Tolstoy", PublisherId = Publisher1, PublisherName = "Penguin",
      SeriesId = Series1, SeriesName = "Classics", CategoryId = Category1, CategoryName = "Novel", GenreId = Genre1, GenreName = "Epic"
   });

   /// <summary>
   /// Starts the client at the given address and waits until its page has loaded and unblocked.
   /// </summary>
   protected IRenderedComponent<App> Start(string relativeUri = "")
   {
      Services.GetRequiredService<NavigationManager>().NavigateTo(relativeUri);
      var app = Render<App>();
      Settle(app);
      return app;
   }

   /// <summary>
   /// Waits until a page is current and loaded, input is unblocked and no operation runs.
   /// </summary>
   protected static void Settle(IRenderedComponent<App> app, Func<bool> condition = null)
   {
      try
      {
         app.WaitForState(() => APageComponent.CurrentPage != null && APageComponent.PageCount == 1 && !UInputBlocking.IsBlocked
                                && !UCircuit.HasExclusiveOperation && (condition == null || condition()), Patience);
      }
      catch (Exception e)
      {
         throw new Exception($"Not settled: page={APageComponent.CurrentPage?.GetType().Name} count={APageComponent.PageCount} blocked={UInputBlocking.IsBlocked} "
            + $"xop={UCircuit.HasExclusiveOperation} lock={UCircuit.HasExplicitExclusiveLock} esc={UCircuit.IsEscapeRequested} fore={ForeOperation.IsOpen} "
            + $"cond={(condition == null || condition())} error={UBreakdown.ErrorMessage}", e);
      }
   }

   protected static void Navigate(IRenderedComponent<App> app, string relativeUri)
   {
      app.InvokeAsync(() => NAV.NavigateTo(relativeUri)).Wait();
      Settle(app, () => APageComponent.CurrentPage?.GetType().Name != null && NAV.CurrentUri.EndsWith(relativeUri));
   }

   protected static T Component<T>(IRenderedComponent<App> app, int index = 0) where T : IComponent
      => app.FindComponents<T>()[index].Instance;

   protected static void Do(IRenderedComponent<App> app, Action action) => app.InvokeAsync(action).Wait();

   /// <summary>
   /// Typing into an edit box: the element's text changes, then its input and change events come
   /// (the change event through the element's script handler, AEditBox.wasm_AEditBox_OnChange).
   /// </summary>
   protected void Type(IRenderedComponent<AEditBox> edit, string text)
   {
      Browser.SetValue(edit.Instance.MainElement, text);
      edit.Find("input").Input(text);
      edit.InvokeAsync(() => AEditBox.wasm_AEditBox_OnChange(edit.Instance.UniqueId)).Wait();
   }

   /// <summary>
   /// Choosing an item of a drop-down list (its first option is the empty one).
   /// </summary>
   protected void Choose(IRenderedComponent<ADropDownList_IdName> list, int itemIndex)
   {
      Browser.SetValue(list.Instance.SelectElement, itemIndex + 1);
      list.Find("select").Change((itemIndex + 1).ToString());
   }

   protected static void Click(IRenderedComponent<App> app, string selector) => app.Find(selector).Click();

   protected static void ClickButton(IRenderedComponent<App> app, string text)
      => app.FindAll("button").First(b => b.TextContent.Contains(text)).Click();

   /// <summary>
   /// The text of the message box once it is open; the box is closed (accepted) afterwards.
   /// </summary>
   protected static string MessageBoxText(IRenderedComponent<App> app)
   {
      app.WaitForElement("#messagebox_TextSPAN", Patience);
      string text = app.Find("#messagebox_TextSPAN").TextContent;
      Click(app, "#messagebox_AcceptBUTTON");
      return text;
   }

   protected static HomePage Home => (HomePage)APageComponent.CurrentPage;
}
