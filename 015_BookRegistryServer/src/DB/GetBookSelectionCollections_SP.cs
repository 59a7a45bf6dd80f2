/*
 * Loads the five lookup lists for the book form with one parameterless stored-procedure call. The
 * lists come back as a five-type result from HSPResult_5.FromLsAsync.
 */
using System;
using System.Data.SqlClient;
using System.Threading.Tasks;
using CommonHelpers;
using static CommonHelpers.HConst;
using static CommonHelpers.HDebug;

namespace BookRegistry.Server.DB
{
public static class GetBookSelectionCollections_SP
	{
		public const string Name = "BKRG::GetBookSelectionCollections";


		/// <summary>
		/// The default of the result type serves as the E argument to FromLsAsync.
		/// </summary>
		public static HSPResult_5<BookAuthor_Item,BookCategory_Item,LiteratureGenre_Item,BookPublisher_Item,BookSeries_Item>
		       InvalidResult => default;


		public static async Task<HSPResult_5<BookAuthor_Item,BookCategory_Item,LiteratureGenre_Item,BookPublisher_Item,BookSeries_Item>> EXEC_A ()
			{
			// The procedure takes no parameters, so an empty array is passed.
			var P = new SqlParameter[0];

			return await HSPResult_5<BookAuthor_Item,BookCategory_Item,LiteratureGenre_Item,BookPublisher_Item,BookSeries_Item>
			                                  .FromLsAsync(E:InvalidResult, N:Name, P:P);
			}
		}
	}
