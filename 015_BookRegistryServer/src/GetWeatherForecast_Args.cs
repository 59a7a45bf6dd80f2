/*
 * Arguments for a weather forecast request: a start date plus two public boolean fields, one
 * asking for a test delay and one for a simulated error.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using CommonHelpers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using static CommonHelpers.HDebug;

namespace BookRegistry.Server
{
public class GetWeatherForecast_Args : ApiArgumentsBase
	{
		public DateTime DateFrom                              {get; set;}

		public          bool  WithTestDelay;
		public          bool  SimulateError;

		public GetWeatherForecast_Args()                      {}
		}
	}
