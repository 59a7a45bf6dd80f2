/*
 * Result of an authorization. It carries the user's record, the role name and the login time in
 * UTC, plus an access token and a refresh token, besides the general success and error fields.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using BookRegistry.Server.DB;
using CommonHelpers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using static CommonHelpers.HDebug;

namespace BookRegistry.Server
{
using static ApiErrorResponseFactory;

public partial class AuthorizeUser_Response : GeneralApiResponse
	{

		public ServiceUser_Info     UserInfo                      {get; set;}
		public string               RoleName                      {get; set;}
		public DateTime             LoginUtc                      {get; set;}

		/// <summary>
		/// The two tokens are separate objects, each with its own encoded JWT and expiry.
		/// </summary>
		public GeneratedToken_Info  AccessToken                   {get; set;}
		public GeneratedToken_Info  RefreshToken                  {get; set;}

		}
	}
