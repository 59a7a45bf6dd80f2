using System;
using CommonHelpers;

namespace BookRegistry.Server.DB
{
    /// <summary>
    /// Represents data access stored procedure "SelectBooks" result item.
    /// </summary>
    public class SelectBooks_Item : ResultSetItemBase
    {
        /// <summary>
        /// Book unique identifier.
        /// </summary>
        public Guid ID { get; set; }

        /// <summary>
        /// Book name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Book ISBN.
        /// </summary>
        public string ISBN { get; set; }

        /// <summary>
        /// Book release year.
        /// </summary>
        public int? ReleaseYear { get; set; }

        /// <summary>
        /// Book description.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Author associated with book identifier.
        /// </summary>
        public Guid AuthorId { get; set; }
        
        /// <summary>
        /// Author associated with book name.
        /// </summary>
        public string AuthorName { get; set; }

        /// <summary>
        /// Publisher associated with book identifier. Can be NULL.
        /// </summary>
        public Guid PublisherId { get; set; }
        /// <summary>
        /// Publisher associated with book name. Can be NULL.
        /// </summary>
        public string PublisherName { get; set; }
        /// <summary>
        /// Series associated with book identifier. Can be NULL.
        /// </summary>
        public Guid SeriesId { get; set; }
        /// <summary>
        /// Series associated with book name. Can be NULL.
        /// </summary>
        public string SeriesName { get; set; }

        /// <summary>
        /// Category associated with book identifier.
        /// </summary>
        public Guid CategoryId { get; set; }

        /// <summary>
        /// Category associated with book name.
        /// </summary>
        public string CategoryName { get; set; }

        /// <summary>
        /// Genre associated with book identifier.
        /// </summary>
        public Guid GenreId { get; set; }
        /// <summary>
        /// Genre associated with book name.
        /// </summary>
        public string GenreName { get; set; }

        /// <summary>
        /// Inheritance test method.
        /// </summary>
        /// <remarks>WHY DO YOU WANT TO DUPLICATE THIS?!?!? AVOID THIS!!!</remarks>
        public SelectBooks_Item SelectBooks_DuplicateItem()
        {
            // This is a shallow member-wise copy, and ValueNumber from the base class is included.
            // Any property added to the class must also be added here, or the duplicate will
            // silently keep its default value. Strings are immutable, so sharing them between the
            // two items has no side effects.
            return new SelectBooks_Item()
            {
                ValueNumber = this.ValueNumber,

                ID = this.ID,
                Name = this.Name,
                ISBN = this.ISBN,
                ReleaseYear = this.ReleaseYear,
                Description = this.Description,
                AuthorId = this.AuthorId,
                AuthorName = this.AuthorName,
                PublisherId = this.PublisherId,
                PublisherName = this.PublisherName,
                SeriesId = this.SeriesId,
                SeriesName = this.SeriesName,
                CategoryId = this.CategoryId,
                CategoryName = this.CategoryName,
                GenreId = this.GenreId,
                GenreName = this.GenreName
            };
        }
    }
}
