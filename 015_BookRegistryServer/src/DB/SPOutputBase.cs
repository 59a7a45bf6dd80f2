/*
 * Abstract base for stored-procedure output types, giving subclasses the shared output parameter
 * C.DB.Output_N as N.
 */
using System.Data.SqlClient;
using System.Linq.Expressions;
using CommonHelpers;
using static CommonHelpers.HConst;
using static CommonHelpers.HDebug;

namespace BookRegistry.Server.DB
{
[HDbOrmType]
public abstract class SPOutputBase : HSPOutputBase
	{
		protected static SqlParameter N => C.DB.Output_N;
		}
	}
