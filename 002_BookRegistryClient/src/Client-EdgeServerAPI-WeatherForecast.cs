namespace BookRegistry.Client;

using BookRegistry.Client.DB;
using CommonHelpers.WASM;

/// <summary>
/// Typed list response holding forecast summary items.
/// </summary>
public class WeatherForecast_Response : GeneralApiResponse<ForecastSummary_Item>
{
	public WeatherForecast_Response()
	{ }
	public WeatherForecast_Response(GeneralApiResponse simpleResponse) : base(simpleResponse)
	{ }
}//WeatherForecast_Response class

public class GetWeatherForecast_Args : ApiArgumentsBase
{
	/// <summary>
	/// Stays null until set; reading DateFrom before that fails.
	/// </summary>
	internal DateTime?	NDateFrom	= null;

	/// <summary>Flags the browser to wait for a specified time upon after receiving response from the server.</summary>
	public bool WithTestDelay = false;
	/// <summary>Flags the server to simulate an error in the operation.</summary>
	public bool SimulateError = false;
	/// <summary>Beginning of range of dates for forecast.</summary>
	public DateTime  DateFrom	  { get =>  Value(NDateFrom,	nameof(DateFrom));	set =>  NDateFrom	=  value; }
}//GetWeatherForecast_Args class
