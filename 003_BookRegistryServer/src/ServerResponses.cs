using System.Collections.Generic;
using CommonHelpers;
using BookRegistry.Server.DB;

namespace BookRegistry.Server
{
    // The server's copies of the responses that the client (002 Client-EdgeServerAPI-Books.cs, -WeatherForecast.cs)
    // receives from HomeController and WeatherForecastController: the same names and shapes, made
    // from the stored procedures' results.

    public class SelectBooks_Response : GeneralApiResponse<SelectBooks_Item>
    {
        public SelectBooks_Response() { }

        public SelectBooks_Response(HSPResult<SelectBooks_Item> spResult) : base(spResult) { }
    }

    public class UpdateBook_Response : GeneralApiResponse
    {
        public UpdateBook_Response() { }

        public UpdateBook_Response(HSPCommandResult spResult) : base(spResult) { }
    }

    public class RemoveBook_Response : GeneralApiResponse
    {
        public RemoveBook_Response() { }

        public RemoveBook_Response(HSPCommandResult spResult) : base(spResult) { }
    }

    public class WeatherForecast_Response : GeneralApiResponse<ForecastSummary_Item>
    {
        public WeatherForecast_Response() { }

        /// <summary>The procedure's outcome with the forecast items.</summary>
        public WeatherForecast_Response(HSPResult<ForecastSummary_Item> spResult, List<ForecastSummary_Item> items) : base(spResult)
        {
            Items = items;
        }
    }
}
