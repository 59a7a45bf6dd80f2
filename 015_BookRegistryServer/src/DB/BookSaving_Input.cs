/*
 * Book fields accepted when saving a book: ISBN, name, an optional release year, a description,
 * and the Guid IDs of the author, publisher, series, category and genre.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using CommonHelpers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using static CommonHelpers.HDebug;

namespace BookRegistry.Server.DB
{
public class BookSaving_Input : ApiArgumentsBase
	{

		public string ISBN							{get; set;}

		public string Name							{get; set;}

		public int? ReleaseYear						{get; set;}

		public string Description					{get; set;}


		/// <summary>
		/// The reference IDs are non-nullable Guids, so an unset one arrives as Guid.Empty rather
		/// than null.
		/// </summary>
		public Guid AuthorId						{get; set;}

		public Guid PublisherId						{get; set;}

		public Guid SeriesId						{get; set;}

		public Guid CategoryId						{get; set;}

		public Guid GenreId							{get; set;}


		public BookSaving_Input()            		{}
		}
	}
