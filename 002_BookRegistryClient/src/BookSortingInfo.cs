/*
 * Pairs each BookSorting value with its display text and exposes a cached list of eight entries in
 * a fixed order. Each entry's text comes from KeyToName; a key without a text there makes the
 * constructor throw.
 */
using System.Collections.Generic;
using CommonHelpers.WASM;

namespace BookRegistry.Client
{
   internal class BookSortingInfo
   {
      static BookSortingInfo[]? _Items_;

      public BookSorting Key { get; }
      public string Name { get; } // user-readable display text

      /// <summary>
      /// Key is assigned first, and that value is then passed to KeyToName, so Name always matches
      /// Key.
      /// </summary>
      public BookSortingInfo( BookSorting key ) => Name = KeyToName( Key = key );
  
      public static IReadOnlyList<BookSortingInfo> Items
      {
         get
         {
            // The list is built on the first read; later reads return the same cached array.
            if( _Items_ == null )
            {
               List<BookSortingInfo> infoList = new List<BookSortingInfo>();

               infoList.Add( new BookSortingInfo( BookSorting.Name ));
               infoList.Add( new BookSortingInfo( BookSorting.ISBN ));
               infoList.Add( new BookSortingInfo( BookSorting.ReleaseYear ));
               infoList.Add( new BookSortingInfo( BookSorting.AuthorName ));
               infoList.Add( new BookSortingInfo( BookSorting.CategoryName ));
               infoList.Add( new BookSortingInfo( BookSorting.GenreName ));
               infoList.Add( new BookSortingInfo( BookSorting.PublisherName ));
               infoList.Add( new BookSortingInfo( BookSorting.SeriesName ));

               // The order of the additions above is the order of Items.
               _Items_ = infoList.ToArray();
            }
            return _Items_;
         }
      }

      static string KeyToName( BookSorting key )
      {
         switch( key )
         {
            case BookSorting.Name:
               return "by book-name";
            case BookSorting.ISBN:
               return "by ISBN";
            case BookSorting.ReleaseYear:
               return "by year of release";
            case BookSorting.AuthorName:
               return "by author name";
            case BookSorting.CategoryName:
               return "by category name";
            case BookSorting.GenreName:
               return "by genre name";
            case BookSorting.PublisherName:
               return "by publisher name";
            case BookSorting.SeriesName:
               return "by series name";
            default: 
               // Reached only for a key that has no case above.
               throw HAssertionFailure.DEAD_BRANCH();
         }
      }
   }
}
