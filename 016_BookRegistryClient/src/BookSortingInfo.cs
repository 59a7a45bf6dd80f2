/*
 * Fixed catalog of the four book sort orders, each pairing a BookSorting key with its display
 * label. The private constructor means no other instances can be created, and Items exposes the
 * array in its declared order.
 */
using BookRegistry.Client.DB;
using CommonHelpers.WASM;
using Microsoft.AspNetCore.Components;
using System.Collections.Generic;

namespace BookRegistry.Client
{
    internal class BookSortingInfo
    {
        public BookSorting Key { get; } = BookSorting.DateCreated;
        public string Name { get; } = null!;
        public static IReadOnlyList<BookSortingInfo> Items => _items;

        private BookSortingInfo(BookSorting key, string name)
        {
            Key = key;
            Name = name;
        }

        private static readonly BookSortingInfo[] _items = new[]
        {
            new BookSortingInfo(BookSorting.DateCreated, "New → Old"),
            new BookSortingInfo(BookSorting.DateLastModified, "Recent First"),
            new BookSortingInfo(BookSorting.LoginName, "A → Z"),
            new BookSortingInfo(BookSorting.LoginName_Descending, "Z → A")
        };
    }
}
