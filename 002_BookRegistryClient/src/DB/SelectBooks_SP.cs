namespace BookRegistry.Client.DB {
	using CommonHelpers.WASM;
	using Newtonsoft.Json;

	public static class SelectBooks_SP {
		/// <summary>
		/// Status returned when every entity is returned, no filters specified
		/// </summary>
		public readonly static System.Guid
			Status_NothingSpecified = SPCommonStatuses.NothingSpecified;
		/// <para>Sorting key must be empty string or only delimited by semicolon 
		/// names of returned Item's writable properties in form:<br/><code>
		/// Name1 [DESC], Name2[DESC].</code></para>
		/// <para><b>Explanation:</b><br/>This error status is returned when the 'SortingKey' mask 
		/// does not match the mask with succesfully completed procedure execution.</para>
		public readonly static System.Guid
			Status_IncorrectSortingKey = new System.Guid("F6DB1383-8559-45B0-9844-7E762E7AE3F9");
    }
}
