/*
 * Arguments for a user authorization request: a login name and a password, on top of the shared
 * language property.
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

public class AuthorizeUser_Args : ApiArgumentsBase
	{

		public string LoginName                       {get; set;}
		public string Password                        {get; set;}

		public AuthorizeUser_Args()                   {}
		}
	}
