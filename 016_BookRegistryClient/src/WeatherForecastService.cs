/*
 * Internal service type deriving from XServiceBase, with an empty constructor and no members of
 * its own.
 */
namespace BookRegistry.Client
{
    internal class WeatherForecastService : XServiceBase
    {   public WeatherForecastService()
                {
                }
    }
}
