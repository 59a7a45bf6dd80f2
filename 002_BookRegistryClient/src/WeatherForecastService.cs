namespace BookRegistry.Client;

using System.Threading.Tasks;

internal class WeatherForecastService : XServiceBase
{
	/// <summary>Gets weather forecasts starting from the specified date.
	/// Args must be of type <see cref="GetWeatherForecast_Args"/>.</summary>
	public async Task<ServiceInvocationResult<WeatherForecast_Response>> ESC_GetForecast_A(GetWeatherForecast_Args args)
	{
		SetOperationTextAuto();
		return await this.ESC_Invoke_A<WeatherForecast_Response>(args);
	}//ESC_GetForecast_A
}//WeatherForecastService class
