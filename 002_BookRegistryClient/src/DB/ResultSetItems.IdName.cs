/*
 * Defines id-and-name rows. IdName_Item keeps ID and Name in nullable backing fields behind
 * non-nullable properties. The author, category, genre, publisher and series rows derive from it,
 * and each adds a typed shallow-copy method. The genre row also adds CategoryId, and the series
 * row adds BookCount.
 */
using System;

using Newtonsoft.Json;
using CommonHelpers.WASM;


namespace BookRegistry.Client.DB {
	public class IdName_Item: ResultSetItemBase, IIdNameItemView {
		internal Guid? NID = _GUID();
		/// <summary>
		/// The Order values start at int.MinValue, so ID, Name and then any third ordered property
		/// serialize ahead of properties with no explicit Order.
		/// </summary>
		[JsonProperty(Order = int.MinValue + 0)]
		public Guid ID { 
			get => Value<Guid>(NID); 
			set => NID = value; 
		}
		internal string NName = _NS();
		[JsonProperty(Order = int.MinValue + 1)]
		public string Name { 
			get => Get<string>(NName); 
			set => NName = value; 
		}

		/// <summary>
		/// Formatting an item as text yields its Name.
		/// </summary>
		public override string ToString() => Name;
		/// <summary>
		/// MemberwiseClone makes a shallow copy, so the clone shares string references with the
		/// source.
		/// </summary>
		public IdName_Item IdName_DuplicateItem() => (IdName_Item) MemberwiseClone();
	}

	public class BookAuthor_Item: IdName_Item {
		public BookAuthor_Item BookAuthor_DuplicateItem() => (BookAuthor_Item) MemberwiseClone();
	}
	public class BookCategory_Item: IdName_Item {
		public BookCategory_Item BookCategory_DuplicateItem() => (BookCategory_Item) MemberwiseClone();
	}
	public class LiteratureGenre_Item: IdName_Item {
		internal Guid? NCategoryId = _GUID();
		[JsonProperty(Order = int.MinValue + 2)]
		public Guid CategoryId { 
			get => Value<Guid>(NCategoryId); 
			set => NCategoryId = value; 
		}
		public LiteratureGenre_Item LiteratureGenre_DuplicateItem() => (LiteratureGenre_Item) MemberwiseClone();
	}
	public class BookPublisher_Item: IdName_Item {
		public BookPublisher_Item BookPublisher_DuplicateItem() => (BookPublisher_Item) MemberwiseClone();
	}
	public class BookSeries_Item: IdName_Item {
		[JsonProperty(Order = int.MinValue + 2)]
		public int? BookCount { get; set; } = INT_N();
		public BookSeries_Item BookSeries_DuplicateItem() => (BookSeries_Item) MemberwiseClone();
	}
}
