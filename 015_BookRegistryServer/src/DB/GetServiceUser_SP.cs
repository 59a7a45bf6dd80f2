/*
 * Fetches one service user by login name through a stored procedure. It returns the call status
 * and the user record, or a null record when no row comes back.
 */
using System;
using System.Data.SqlClient;
using System.Threading.Tasks;
using CommonHelpers;
using static CommonHelpers.HConst;
using static CommonHelpers.HDebug;

namespace BookRegistry.Server.DB
{
public static class GetServiceUser_SP
	{
		/// <summary>
		/// Status carried by the invalid result returned for a null or empty login name; the
		/// database is not called in that case.
		/// </summary>
		public static readonly Guid
			Status_EmptyLoginName = Guid.Parse("35bf2ae6-553b-4bc2-ab03-0de6b82ef905");

		public const string Name = "BKRG::GetServiceUser";


		public static (HSPCommandResult status,ServiceUser_Info info)
       		InvalidResult => ( default(HSPCommandResult).WithUnexpectedExceptionStatus(Guid.Empty) , null);


		public static async Task<(HSPCommandResult status,ServiceUser_Info info)> EXEC_A (string loginName)
			{
			if (String.IsNullOrEmpty(loginName))
				return (default(HSPCommandResult).WithInvalidStatus(Status_EmptyLoginName),null);


			HSPResult<ServiceUser_Info> result;
			// The parameter name is built from the property name, giving "@LoginName".
			SqlParameter[]              P =
						{
						new SqlParameter ("@" + nameof(ServiceUser_Info.LoginName),loginName)
						};

			result = await HSPResult<ServiceUser_Info>.FromAsync(E:InvalidResult.info,N:Name,P:P);
			P      = null;

			// When HasEntry is false the status is still returned, with a null record.
			return result.HasEntry ? ( result.status , result.entry )
			               : ( result.status , null );
			}
		}
	}
