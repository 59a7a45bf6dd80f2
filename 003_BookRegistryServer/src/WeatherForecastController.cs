/*
 * Provides one anonymous forecast action. It prints the requested language and waits three seconds
 * when WithTestDelay is set. It then awaits GetWeatherForecastSummaries_SP from DateFrom and
 * returns the summaries in a WeatherForecast_Response. SimulateError is passed through to that
 * call, and any message the call returns is printed to the console.
 */
using System.Data.SqlClient;
using System.Threading.Tasks;

using Microsoft.Extensions.Logging;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Authorization;

using CommonHelpers;
using BookRegistry.Server.DB;


namespace BookRegistry.Server
{

[Authorize]
[Route("[controller]")]
public class WeatherForecastController : GeneralApiResponseController
{
    private readonly ILogger<WeatherForecastController>  LOG;

    public WeatherForecastController ( ILogger<WeatherForecastController> logger )
    {
        LOG = logger;
    }


    [HttpPost("[action]")]
    [AllowAnonymous]
    public Task<object>  GetForecast ( GetWeatherForecast_Args args )
        => Do_A<ForecastSummary_Item>( args, async () =>
        {
            System.DateTime dateFrom = args.DateFrom;

            CON.Print ( "Query language: {0}", args.query_Language );

            if ( args.WithTestDelay )
            {
                CON.PrintOperation( "Performing test delay: {0} ms", 3000 );
                await   Task.Delay(3000);
            }

            CON.PrintOperation( "Retreiving week forcast for: {0} (start date)", dateFrom.ToShortDateString() );

            ( HSPResult<ForecastSummary_Item>  spr,   string message ) =
                await  GetWeatherForecastSummaries_SP.EXEC_A( dateFrom, args.SimulateError );

            if ( message != null )
                CON.PrintExpressive(message);

            // On failure a typed GeneralApiResponse carrying the result's error is returned
            // instead of the forecast response.
            if ( ! spr.Success )
                return new GeneralApiResponse<ForecastSummary_Item>(spr);

            return  new  WeatherForecast_Response( spr, spr.List );

        }, nameof(GetForecast) );
}

}
