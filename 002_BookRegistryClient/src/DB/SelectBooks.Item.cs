/*
 * Represents one row of a book search: the book's own columns plus an id and name pair for its
 * author, publisher, series, category and genre. The ids and related names sit in nullable
 * N-prefixed fields behind non-nullable properties. Name, ISBN, ReleaseYear and Description are
 * plain auto-properties that STR_N and INT_N start at null.
 */
namespace BookRegistry.Client.DB {
	using CommonHelpers.WASM;
	using Newtonsoft.Json;

	public class SelectBooks_Item: ResultSetItemBase {
		/// <summary>
		/// deleted and corrected start false. As plain fields, they are carried into copies made by
		/// SelectBooks_DuplicateItem.
		/// </summary>
		internal bool deleted;
		internal bool corrected;
        /// <summary>
        /// Unlike the other id fields, NID passes its column name explicitly, and the call still
        /// yields null.
        /// </summary>
        internal System.Guid? NID = _GUID("NID");
		public System.Guid ID { get => Value<System.Guid>(NID); set => NID = value; }
		public string Name { get; set; } = STR_N();
		public string ISBN { get; set; } = STR_N();
		public int? ReleaseYear { get; set; } = INT_N();
		public string Description { get; set; } = STR_N();
		//--
		internal System.Guid? NAuthorId = _GUID();
		public System.Guid AuthorId { 
			get => Value<System.Guid>(NAuthorId); 
			set => NAuthorId = value; 
		}
		internal string NAuthorName = _NS();
		public string AuthorName { 
			get => Get<string>(NAuthorName);
			set => NAuthorName = value;
		}
		internal System.Guid? NPublisherId = _GUID();
		public System.Guid PublisherId { 
			get => Value<System.Guid>(NPublisherId); 
			set => NPublisherId = value; 
		}
		internal string NPublisherName = _NS();
		public string PublisherName { 
			get => Get<string>(NPublisherName); 
			set => NPublisherName = value; 
		}
		internal System.Guid? NSeriesId = _GUID();
		public System.Guid SeriesId { 
			get => Value<System.Guid>(NSeriesId); 
			set => NSeriesId = value; 
		}
		internal string NSeriesName = _NS();
		public string SeriesName { 
			get => Get<string>(NSeriesName); 
			set => NSeriesName = value; 
		}
		internal System.Guid? NCategoryId = _GUID();
		public System.Guid CategoryId { 
			get => Value<System.Guid>(NCategoryId); 
			set => NCategoryId = value; 
		}
		internal string NCategoryName = _NS();
		public string CategoryName { 
			get => Get<string>(NCategoryName); 
			set => NCategoryName = value; 
		}
		internal System.Guid? NGenreId = _GUID();
		public System.Guid GenreId { 
			get => Value<System.Guid>(NGenreId); 
			set => NGenreId = value; 
		}
		internal string NGenreName = _NS();
		public string GenreName { 
			get => Get<string>(NGenreName); 
			set => NGenreName = value; 
		}

		/// <summary>
		/// Shallow copy: every backing field and both internal flags are duplicated, and the string
		/// values share references with the source.
		/// </summary>
		public SelectBooks_Item SelectBooks_DuplicateItem() => (SelectBooks_Item) MemberwiseClone();
	}
}
