/*
 * Arguments for a token refresh. GenerateBothTokens is the only value added to the shared language
 * property.
 */
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using CommonHelpers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using static CommonHelpers.HDebug;

namespace BookRegistry.Server
{
using static ApiErrorResponseFactory;

public class RefreshTokens_Args : ApiArgumentsBase
	{

		public bool GenerateBothTokens                {get; set;}

		public RefreshTokens_Args()                   {}
		}
	}
