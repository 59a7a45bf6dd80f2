/*
 * Parameterless asynchronous delegate shapes for stored-procedure commands. Each one returns a
 * Task of its own result type, and the generic forms limit TOutData to reference types.
 */
using System.Threading.Tasks;
using System.Data.SqlClient;

namespace CommonHelpers
{
	public delegate Task<HSPCommandResult> HAsyncSPCommandRoutine ();
	/// <summary>
	/// Shares its name with the non-generic delegate above. C# tells them apart by generic arity,
	/// so a caller picks one by writing or omitting the type argument.
	/// </summary>
	public delegate Task<HSPCommandResultOut<TOutData>> HAsyncSPCommandRoutine<TOutData>() where TOutData : class;
	public delegate Task<HSPCommandResultRV> HAsyncSPCommandRoutineRV();
	public delegate Task<HSPCommandResultOutRV<TOutData>> HAsyncSPCommandRoutineRV<TOutData>() where TOutData : class;
	public delegate Task<HSPCommandResultOutN<TOutData>> HAsyncSPCommandRoutineN<TOutData>() where TOutData : class;
	public delegate Task<HSPCommandResultOutRVN<TOutData>> HAsyncSPCommandRoutineRVN<TOutData>() where TOutData : class;
} // namespace CommonHelpers
