/*
 * Request arguments holding a start date and two public boolean fields, WithTestDelay and
 * SimulateError, both false unless the caller sets them.
 */
namespace BookRegistry.Client
{
    using System;
    using System.Text.Json;

    public class GetWeatherForecast_Args : ApiArgumentsBase
    {   public DateTime             DateFrom
                                    {   get; set;
                                    }
        public bool                 WithTestDelay   = false;
        public bool                 SimulateError   = false;

        public GetWeatherForecast_Args()
                {
                }
    }
}
