/*
 * Holds the update statuses, one of them reused from SPCommonStatuses, and an input that adds an
 * ID to BookSaving_Input.
 */
using System;

namespace BookRegistry.Client.DB {
	using CommonHelpers.WASM;
	using Newtonsoft.Json;

	public static class UpdateBook_SP {
		public readonly static Guid
			Status_NotFound = SPCommonStatuses.NotFound;
		public readonly static Guid
			Status_AllreadyExists_ISBN = new Guid("A72713DF-A0B0-409C-8139-E8F657BA4279");
    }

	public class UpdateBook_Input: BookSaving_Input {
		internal Guid? NID;
		/// <summary>
		/// Unlike AddBook_Input, ID is non-nullable on the outside and backed by nullable NID.
		/// </summary>
		[JsonProperty(Order = 1)]
		public Guid ID { 
			get => Value<Guid>(NID); 
			set => NID = value; 
		}
	}
}
