/*
 * Runs the book-insert stored procedure. It fills a parameter array from the input and executes it
 * through HSPCommandResult.FromAsync. It returns the command status together with the new ID, read
 * back from the output parameter.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Threading.Tasks;
using CommonHelpers;
using static CommonHelpers.HConst;
using static CommonHelpers.HDebug;

namespace BookRegistry.Server.DB
{
public static class AddBook_SP
	{
		public const string Name = "BKRG::AddBook";


		/// <summary>
		/// Fallback passed to FromAsync as Unexpected: the unexpected-exception status with an
		/// empty Guid.
		/// </summary>
		public static HSPCommandResult InvalidResult => default(HSPCommandResult).WithUnexpectedExceptionStatus(Guid.Empty);


		public static async Task<(HSPCommandResult status,Guid insertedId)> EXEC_A (AddBook_Input input)
			{
			// Index into P of the entry-ID output parameter, whose Value the output callback
			// reads.
			const int OUTPUT_INDEX = 3;
			// A null input is reported through HArgEx.ArgNull before any parameter is built.
			if (input is null)
				HArgEx.ArgNull(nameof(input));

			SqlParameter[] P =
					{
					C.DB.EntryIdInput_StandardName,
					C.DB.ISBN_InputAt_AddStandard,
					C.DB.ReleaseYear_Input,
					C.DB.Output_EntryId,
					// the rest of the book's data (after the output, so OUTPUT_INDEX stays 3)
					new SqlParameter("@Name", (object)input.Name ?? DBNull.Value),
					new SqlParameter("@Description", (object)input.Description ?? DBNull.Value),
					new SqlParameter("@AuthorId", input.AuthorId),
					new SqlParameter("@PublisherId", input.PublisherId),
					new SqlParameter("@SeriesId", input.SeriesId),
					new SqlParameter("@CategoryId", input.CategoryId),
					new SqlParameter("@GenreId", input.GenreId)
					};

			// The first three parameters get their values here. A null ID is sent as Guid.Empty
			// and a null ReleaseYear as DBNull.Value.
			P[0].Value = input.ID.GetValueOrDefault();
			P[1].Value = input.ISBN;
			P[2].Value = (object)input.ReleaseYear ?? DBNull.Value;

			var insertedId = Guid.Empty;
			// insertedId stays Guid.Empty unless FromAsync invokes the O callback, which casts
			// P[3].Value to Guid.
			var result     = await HSPCommandResult.FromAsync (I:OUTPUT_INDEX, O:i=>insertedId=(Guid)P[i].Value, 
			                                                    Unexpected:InvalidResult,
			                                                    spName:Name,paramz:P);
			P = null;
			return (result,insertedId);
			}
		}
	}
