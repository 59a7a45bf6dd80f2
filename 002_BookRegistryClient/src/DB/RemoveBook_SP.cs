namespace BookRegistry.Client.DB {
	using CommonHelpers.WASM;

	/// <summary>Register removal of a book (sets IsDeleted flag)</summary>
	public static class RemoveBook_SP {
		/// <summary>
		/// Aliases the common NotFound status, so both constants compare equal.
		/// </summary>
		public readonly static System.Guid Status_NotFound = SPCommonStatuses.NotFound;
	}
}
