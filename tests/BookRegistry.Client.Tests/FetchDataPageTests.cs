/*
 * Drives the forecast page. With no error simulated it lists the fake server's five forecasts.
 * With the test-delay and error checkboxes ticked it sends both flags, shows the server's error
 * and status code, and drops the table.
 */
using BookRegistry.Client.Shared;
using BookRegistry.Client.Tests.Support;
using Bunit;
using Xunit;

namespace BookRegistry.Client.Tests;

public class FetchDataPageTests : ClientTest
{
   [Fact]
   public void ShowsTheForecastAndTheErrorThatTheServerSimulates()
   {
      // The route answers by the SimulateError flag, and the Guid it returns appears on the page
      // as the status code.
      Server.Routes["WeatherForecast/GetForecast"] = args => (bool)args["SimulateError"]
         ? FakeServer.Error("Artificial error.", new Guid("11111111-1111-1111-1111-111111111111"))
         : FakeServer.Ok(new { response_Items = Enumerable.Range(1, 5).Select(i => new { Date = DateTime.Today.AddDays(i), Summary = "Mild", TemperatureC = 10 + i }) });
      var app = Start("fetchdata");
      // Five rows, one for each day of Enumerable.Range(1, 5), show that the load made at page
      // start succeeded.
      Settle(app, () => app.FindAll("table.table tbody tr").Count == 5);

      Do(app, () => Component<ACheckBox>(app, 0).Value = true);   // test delay
      Do(app, () => Component<ACheckBox>(app, 1).Value = true);   // simulate error
      Click(app, "#pg_fetchdata_GetDataBUTTON");
      Assert.Contains("Artificial error.", MessageBoxText(app));
      Settle(app);

      // Last, because the page load made an earlier request without these flags.
      var query = Server.BodiesOf("WeatherForecast/GetForecast").Last();
      Assert.True((bool)query["WithTestDelay"]);
      Assert.Contains("Status-code: 11111111-1111-1111-1111-111111111111", app.Find("#pg_fetchdata_PageErrorMessageP").TextContent);
      Assert.Empty(app.FindAll("table.table"));
   }
}
