/*
 * Describes one issued token: the encoded JWT string, the identity and role it was issued for, and
 * its expiry time in UTC.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using CommonHelpers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using BookRegistry.Server.DB;
using static CommonHelpers.HDebug;

namespace BookRegistry.Server
{
public class GeneratedToken_Info : ApiPropertiesBase
	{

		public string    EncodedJwt             {get; set;}
		public string    IdentityName           {get; set;}
		public string    RoleName               {get; set;}
		public DateTime  ExpirationUtc          {get; set;}

		}
	}
