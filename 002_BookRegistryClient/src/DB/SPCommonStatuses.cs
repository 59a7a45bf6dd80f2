using System;

namespace BookRegistry.Client.DB {
	using CommonHelpers.WASM;
	
	/// <summary>Common statuses returned by stored procedures. <br/>
	/// The values may be changed only synchronously with server side T-SQL schema</summary>
	internal static class SPCommonStatuses {
		/// <summary>Requested entity does not exist or provided access 
		/// are not enough to be accessed</summary>
		public readonly static Guid NotFound = new Guid("D2B392F4-3015-4089-A31A-BE9E1B6D8111");

		/// <summary>
		/// The same value is exposed as SelectBooks_SP.Status_NothingSpecified.
		/// </summary>
		public readonly static Guid NothingSpecified = new Guid("CF55AB31-BE40-49C4-A40B-7138B0F137B3");

		public readonly static Guid IncorrectInput = new Guid("1BC180AA-1357-4D2E-8569-9C1A5B72C37B");

		/// <summary>
		/// These values have to match the server side exactly, because statuses are compared by
		/// Guid equality.
		/// </summary>
		public readonly static Guid ArtificialError = new Guid("F2A5AB28-A3ED-4E2E-869C-F33E50F3C2CF");
	}

}
