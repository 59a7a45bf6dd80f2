/*
 * Drives the authorization page against the routes that ClientTest gives the fake server. A wrong
 * password shows the server's error in the message box and leaves the session closed, while the
 * right one opens it, authenticates the user and returns to the home page. A short-lived access
 * token is refreshed with the refresh token before the next request.
 */
using BookRegistry.Client.Pages;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.DependencyInjection;
using BookRegistry.Client.Tests.Support;
using Bunit;
using Xunit;

namespace BookRegistry.Client.Tests;

public class AuthorizationPageTests : ClientTest
{
   [Fact]
   public void WrongPasswordShowsTheErrorAndTheRightOneOpensTheSession()
   {
      var app = Start();
      // The AuthorizeUser route accepts only "12345", so this password gets the route's error,
      // which MessageBoxText reads before accepting the box.
      LogIn(app, "54321");
      Assert.Equal("Wrong user name or password.", MessageBoxText(app));
      Settle(app);
      Assert.False(Session.IsOpen);

      // Only the password box (index 1) is retyped; the user name "user1" stays from the first
      // attempt.
      Type(app.FindComponents<Shared.AEditBox>()[1], "12345");
      Click(app, "#pg_authorization_OpenSessionBUTTON");
      Settle(app, () => APageComponent.CurrentPage is HomePage);

      Assert.True(Session.IsOpen);
      Assert.Equal("user1", Session.UserName);
      Assert.Contains("user1", app.Find("#mainlayout_SessionHeaderDIV").TextContent);
   }

   [Fact]
   public void TheUserIsAuthenticatedOnlyOnceTheSessionIsOpen()
   {
      var app = Start();
      var provider = Services.GetRequiredService<AuthenticationStateProvider>();
      Assert.False(provider.GetAuthenticationStateAsync().Result.User.Identity!.IsAuthenticated);

      LogIn(app);
      Settle(app, () => Session.IsOpen);
      var user = provider.GetAuthenticationStateAsync().Result.User;
      Assert.True(user.Identity!.IsAuthenticated);
      Assert.Equal("user1", user.Identity.Name);
   }

   [Fact]
   public void TheMessageBoxTakesTheFocusWhenItOpens()
   {
      var app = Start();
      LogIn(app, "54321");
      // FakeBrowser records every script call, so the box taking the focus shows as a call of this
      // function.
      app.WaitForAssertion(() => Assert.True(Browser.WasCalled("Blazor._internal.domWrapper.focus")), TimeSpan.FromSeconds(20));
      Assert.Equal("Wrong user name or password.", MessageBoxText(app));
   }

   [Fact]
   public void AnAccessTokenAboutToExpireIsRefreshedBeforeTheNextRequest()
   {
      // Set before Start so that AuthorizeUser hands out an access token expiring 30 seconds after
      // login, which the client must refresh before its next request.
      AccessTokenLifetime = TimeSpan.FromSeconds(30);
      var app = Start();
      LogIn(app);
      // Start on the home page makes the first GetBookSelectionCollections request, and the return
      // to the home page after login makes the second, which is the request that needs the fresh
      // token.
      Settle(app, () => Session.IsOpen && APageComponent.CurrentPage is HomePage && Server.BodiesOf("GetBookSelectionCollections").Count() == 2);

      var refresh = Server.Requests.Single(r => r.Path == "UserAuthorization/RefreshTokens_General");
      Assert.Equal("bearer refresh-1", refresh.Authorization);
      // With GenerateBothTokens false the route gives a new access token (access-2) and no new
      // refresh token.
      Assert.False((bool)refresh.Body["GenerateBothTokens"]);
      Assert.Equal("bearer access-2", Server.Requests.Last().Authorization);
   }
}
