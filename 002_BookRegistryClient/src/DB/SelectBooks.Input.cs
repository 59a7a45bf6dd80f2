/*
 * Carries book search filters: name and ISBN fragments, optional author, category, genre,
 * publisher and series ids, a release-year range and a sorting key.
 */
namespace BookRegistry.Client.DB {
	using CommonHelpers.WASM;
	using Newtonsoft.Json;

	public class SelectBooks_Input: ApiArgumentsBase {
		public string NamePart { get; set; }
		public string ISBNPart { get; set; }
		public System.Guid? AuthorId { get; set; }
		public System.Guid? CategoryId { get; set; }
		public System.Guid? GenreId { get; set; }
		public System.Guid? PublisherId { get; set; }
		public System.Guid? SeriesId { get; set; }
		public int? ReleaseYear_From { get; set; }
		public int? ReleaseYear_To { get; set; }
		public string SortingKey { get; set; }
	}
}
