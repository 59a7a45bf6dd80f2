using System;
using System.ComponentModel;
using CommonHelpers;

namespace BookRegistry.Server.DB
{
    /// <summary>
    /// Represents data access stored procedure "SelectBooks" parameters.
    /// </summary>
    public class SelectBooks_Input : ApiArgumentsBase
    {
        /// <summary>
        /// Name segment (all records containing this value within<see cref="Book.Name"/> value will be pulled). Can be NULL.
        /// </summary>
        public string NamePart { get; set; }

        /// <summary>
        /// ISBN segment (all records containing this value within <see cref="Book.ISBN"/> value will be pulled). Can be NULL.
        /// </summary>
        public string ISBNPart { get; set; }

        /// <summary>
        /// Author filter; only books associated with specified author will be pulled. Can be NULL.
        /// </summary>
        public Guid? AuthorId { get; set; }
        /// <summary>
        /// Category filter; only books associated with specified category will be pulled. Can be NULL.
        /// </summary>
        public Guid? CategoryId { get; set; }
        /// <summary>
        /// Genre filter; only books associated with specified genre will be pulled. Can be NULL.
        /// </summary>
        public Guid? GenreId { get; set; }
        /// <summary>
        /// Publisher filter; only books associated with specified publisher will be pulled. Can be NULL.
        /// </summary>
        public Guid? PublisherId { get; set; }
        /// <summary>
        /// Series filter; only books associated with specified series will be pulled. Can be NULL.
        /// </summary>
        public Guid? SeriesId { get; set; }

        /// <summary>
        /// Specifies minimal release year. Can be NULL.
        /// </summary>
        public int? ReleaseYear_From { get; set; }
        /// <summary>
        /// Specifies maximal release year. Can be NULL.
        /// </summary>
        public int? ReleaseYear_To { get; set; }

        /// <summary>
        /// Books sorting key.
        /// </summary>
        public string SortingKey { get; set; }
    }
}
