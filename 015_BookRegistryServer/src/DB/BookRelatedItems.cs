/*
 * Lookup item types for the book form: author, category, genre, publisher and series. Each one is
 * an ID and name pair inherited from IdName_Item. Genres add the owning category's ID, and series
 * add an optional book count. Every type has a typed duplicate method that casts the result of the
 * ICloneable clone back to its own type.
 */
using System;
using System.ComponentModel.DataAnnotations;
using CommonHelpers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using static CommonHelpers.HDebug;

namespace BookRegistry.Server.DB
{
public class BookAuthor_Item : IdName_Item
	{
		public BookAuthor_Item BookAuthor_DuplicateItem()       =>   (BookAuthor_Item) ((ICloneable) this).Clone();
		public BookAuthor_Item()                                {}
		}

public class BookCategory_Item : IdName_Item
	{
		public BookCategory_Item BookCategory_DuplicateItem()   =>   (BookCategory_Item) ((ICloneable) this).Clone();
		public BookCategory_Item()                              {}
		}

public class LiteratureGenre_Item : IdName_Item
	{
		/// <summary>
		/// Order MinValue+2 places this right after the inherited ID and Name in the JSON output.
		/// </summary>
		[JsonProperty(Order=Int32.MinValue+2)]
		public Guid CategoryId                                  {get; set;}

		public LiteratureGenre_Item LiteratureGenre_DuplicateItem () =>   (LiteratureGenre_Item) ((ICloneable) this).Clone();
		public LiteratureGenre_Item()                           {}
		}

public class BookPublisher_Item : IdName_Item
	{
		public BookPublisher_Item BookPublisher_DuplicateItem() =>   (BookPublisher_Item) ((ICloneable) this).Clone();
		public BookPublisher_Item()                             {}
		}

public class BookSeries_Item : IdName_Item
	{
		/// <summary>
		/// Nullable, so a series can be sent without a count. Ordered after ID and Name, like
		/// CategoryId on genres.
		/// </summary>
		[JsonProperty(Order=Int32.MinValue+2)]
		public int? BookCount                                   {get; set;}

		public BookSeries_Item BookSeries_DuplicateItem()       =>   (BookSeries_Item) ((ICloneable) this).Clone();
		public BookSeries_Item()                                {}
		}
	}
