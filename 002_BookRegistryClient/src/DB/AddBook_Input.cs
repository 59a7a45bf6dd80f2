/*
 * Extends the book-saving input with an optional ID, which JSON orders after the inherited
 * properties.
 */
using System;

namespace BookRegistry.Client.DB {
	using CommonHelpers.WASM;
	using Newtonsoft.Json;

	public class AddBook_Input: BookSaving_Input {
		[JsonProperty(Order = 1)]
		public Guid? ID { get; set; }
	}
}
