/*
 * Calling Access first triggers a one-time static constructor that calls the Access methods of
 * CommonHelpers_Core and CommonHelpers_Plus.
 */
namespace CommonHelpers {
	public static class CommonHelpers_Console {
		static CommonHelpers_Console() {
			CommonHelpers_Core.Access();
			CommonHelpers_Plus.Access();
		}


		/// <summary>
		/// Empty body; its first call only triggers the static constructor above.
		/// </summary>
		public static void Access() {}
	}
}
