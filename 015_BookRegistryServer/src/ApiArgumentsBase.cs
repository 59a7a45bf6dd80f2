/*
 * Base for API argument objects: it adds a language query property, and Json.NET writes that
 * property before any other.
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
public class ApiArgumentsBase : CommonHelpers.HPropertyNNBase
	{

		[JsonProperty(Order=Int32.MinValue)]
		public string query_Language                  {get; set;}
		}
	}
