/*
 * Anonymous forecast endpoint that passes the requested count and header to DataAccess and returns
 * the summaries as a list response through Do_A.
 */
using BookRegistry.Server.DB;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using System.Threading.Tasks;



namespace BookRegistry.Server
  {
  [Authorize]
  [Route ("[controller]")]
  public class WeatherForecastController: GeneralApiResponseController
    {
    public WeatherForecastController (ILogger<WeatherForecastController> logger)
      {
      }



    [HttpPost ("[action]")]
    [AllowAnonymous]
    public Task<object> GetForecast (GetWeatherForecast_Args args)
      {
      return Do_A ("GetForecast bfb33249-0ec0-40c2-9d67-884ffd99bc72", args, async () =>
        {
        // A null Header becomes "UNKNOWN" before the query; the operation string passed to Do_A is
        // what error responses show.
        return HListView.CreateResponse (await DataAccess.GetForecastSummaries_A (args.UnitCount, args.Header ?? "UNKNOWN"),
                                        "List of forecast summaries");
        });
      }
    }
  }
