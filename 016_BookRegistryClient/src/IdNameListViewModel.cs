/*
 * Small list-related types: a read-only ID and name view, three book list correction kinds, and
 * eight book sort keys.
 */
using System;
using BookRegistry.Client.DB;

namespace BookRegistry.Client
{
    public interface IIdNameItemView
    {
        Guid ID { get; }
        string Name { get; }
    }

    internal enum BookListCorrection
    {
        None,
        ApplyEditChange,
        ApplyRemoval
    }

    internal enum BookSorting
    {
        Name,
        ISBN,
        ReleaseYear,
        AuthorName,
        CategoryName,
        GenreName,
        PublisherName,
        SeriesName
    }
}
