/*
 * Defines one fixed, read-only Guid status value, Status_EmptyLoginName.
 */
using System;

namespace BookRegistry.Client.DB {
	using CommonHelpers.WASM;

	public static class GetServiceUser_SP {
		public readonly static Guid Status_EmptyLoginName = new Guid("6A6CEF0F-A1D2-421D-B220-FB0F8FDB4C2F");
    }
}
