/*
 * User record returned by the user lookup procedure. It holds the login name, registration time in
 * UTC, name parts, and the administrator and active flags. It also has a typed duplicate built
 * from the ICloneable clone.
 */
using System;
using System.ComponentModel.DataAnnotations;
using CommonHelpers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using static CommonHelpers.HDebug;

namespace BookRegistry.Server.DB
{
public partial class ServiceUser_Info : ResultSetItemBase
	{
		public string LoginName					{get; set;}

		public DateTime RegistrationUtc			{get; set;}

		public string Initials					{get; set;}

		public string FirstName					{get; set;}

		public string SecondName				{get; set;}

		public string LastName					{get; set;}

		public bool IsAdministrator				{get; set;}

		public bool IsActiveUser				{get; set;}


		public ServiceUser_Info ServiceUser_DuplicateInfo()		=> (ServiceUser_Info) ((ICloneable) this).Clone();
		public ServiceUser_Info()								{}
		}
	}
