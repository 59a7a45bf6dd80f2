/*
 * Describes a service user: login name, registration time, name parts, and administrator and
 * active flags. Most values live in nullable backing fields behind non-nullable properties.
 * FirstName and SecondName are plain auto-properties that start null.
 */
using System;
using Newtonsoft.Json;

namespace BookRegistry.Client.DB {
	using CommonHelpers.WASM;

	public class ServiceUser_Info: ResultSetItemBase {
		internal string NLoginName = _NS();
		public string LoginName { get => Get<string>(NLoginName); set => NLoginName = value; }
		/// <summary>
		/// The initializer reads the CreationDate column by name because the field is named
		/// differently.
		/// </summary>
		internal DateTime? NRegistrationUtc = _UTC_("CreationDate");
		public DateTime RegistrationUtc { get => Value<DateTime>(NRegistrationUtc); set => NRegistrationUtc = value; }
		internal string NInitials = _NS();
		public string Initials { get => Get<string>(NInitials); set => NInitials = value; }
		public string FirstName { get; set; } = STR_N();
		public string SecondName { get; set; } = STR_N();
		internal string NLastName = _NS();
		public string LastName { get => Get<string>(NLastName); set => NLastName = value; }
		internal bool? NIsAdministrator = _BOOL();
		public bool IsAdministrator { get => Value<bool>(NIsAdministrator); set => NIsAdministrator = value; }
		internal bool? NIsActiveUser = _BOOL();
		public bool IsActiveUser { get => Value<bool>(NIsActiveUser); set => NIsActiveUser = value; }

		/// <summary>
		/// ToLocalTime converts using the machine's time zone, and a value whose Kind is already
		/// Local comes back unchanged.
		/// </summary>
		public DateTime RegistrationDate() => RegistrationUtc.ToLocalTime();
		public ServiceUser_Info ServiceUser_DuplicateInfo() => (ServiceUser_Info)MemberwiseClone();
	}
}
