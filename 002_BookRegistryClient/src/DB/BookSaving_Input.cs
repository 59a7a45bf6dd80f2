/*
 * Carries the fields shared by book add and update requests. The five related ids sit in internal
 * nullable fields behind non-nullable Guid properties, so code in the assembly can tell an id that
 * was never set from one that was.
 */
using System;

namespace BookRegistry.Client.DB {
	using CommonHelpers.WASM;

    public class BookSaving_Input:ApiArgumentsBase {
		public string ISBN { get; set; }
		public string Name { get; set; }
		public int? ReleaseYear { get; set; }
		public string Description { get; set; }
		//--
		internal Guid? NAuthorId, NPublisherId, NSeriesId, NCategoryId, NGenreId;
		public Guid AuthorId { get => Value<Guid>(NAuthorId); set => NAuthorId = value; }
		public Guid PublisherId { get => Value<Guid>(NPublisherId); set => NPublisherId = value; }
		public Guid SeriesId { get => Value<Guid>(NSeriesId); set => NSeriesId = value; }
		public Guid CategoryId { get => Value<Guid>(NCategoryId); set => NCategoryId = value; }
		public Guid GenreId { get => Value<Guid>(NGenreId); set => NGenreId = value; }
	}
}
