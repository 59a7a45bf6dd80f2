/*
 * Response carrying the five lookup lists for the book form, one per item type returned by the
 * selection-collections stored procedure.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using CommonHelpers;
using BookRegistry.Server.DB;

namespace BookRegistry.Server
{
public partial class GetBookSelectionCollections_Response : GeneralApiResponse
	{

		public List<BookAuthor_Item>       Authors	{get; set;}
		public List<BookCategory_Item>     Categories	{get; set;}
		public List<LiteratureGenre_Item>  Genres	{get; set;}
		public List<BookPublisher_Item>    Publishers	{get; set;}
		public List<BookSeries_Item>       Series	{get; set;}

		}
	}
