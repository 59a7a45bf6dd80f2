/*
 * Response to a token refresh, holding an access token object and a refresh token object besides
 * the general success and error fields.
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

public partial class RefreshTokens_Response : GeneralApiResponse
	{

		public GeneratedToken_Info  AccessToken                   {get; set;}
		public GeneratedToken_Info  RefreshToken                  {get; set;}

		}
	}
