/*
 * Runs the client app in a test host. One test starts it on the about page and checks the menu
 * HTML sent through browser interop and the footer text. It then goes from the error page back to
 * home and finally to an unknown route. The other test checks that the page frame initializes on
 * its own.
 */
using BookRegistry.Client.Pages;
using BookRegistry.Client.Tests.Support;
using Bunit;
using TELRENEX;
using Xunit;

namespace BookRegistry.Client.Tests;

public class FrameTests : ClientTest
{
   [Fact]
   public void MenuLayoutsAboutErrorAndUnknownPages()
   {
      var app = Start("about");
      Assert.IsType<AboutPage>(APageComponent.CurrentPage);
      Assert.True(Browser.WasCalled("mainpageInterop.SetDropDownMenuHtml", a => ((string)a[0]).Contains("brivomex_MI_HomeA")
         && ((string)a[0]).Contains("brivomex_MI_ErrorA")));
      Assert.Contains("Example Author", app.Find("#mainlayout_BodyDIV ~ *, #brivomex_PageFooterDIV").TextContent);

      ClickButton(app, "Throw unexpected error");
      // Settle waits until the current page has changed to the error page before the markup is
      // checked.
      Settle(app, () => APageComponent.CurrentPage is ErrorPage);
      Assert.Contains("Test error #2 has been thrown.", app.Markup);

      ClickButton(app, "Forget this error");
      Settle(app, () => APageComponent.CurrentPage is HomePage);
      // Forgetting the error clears the stored error info as well as leaving the error page.
      Assert.False(UBreakdown.HasErrorInfo);

      Do(app, () => NAV.NavigateTo("no-such-page"));
      // WaitForAssertion retries for up to 20 seconds, because the not-found layout is rendered
      // asynchronously after navigation.
      app.WaitForAssertion(() => Assert.Contains("Specified WEB-page does not exist.", app.Find("#notfound_layout_BodyDIV").TextContent), TimeSpan.FromSeconds(20));
   }

   [Fact]
   public void ThePageFrameInitializesWithoutAMenu()
   {
      Assert.True(UBrivomex.Initialize());
      Assert.True(UBrivomex.IsInitialized);
   }
}
