/*
 * Declares parameterless asynchronous delegate types that each produce one command-result object;
 * the variants differ only in which result type they wrap, and every generic variant constrains
 * TOutData to a reference type.
 */
namespace DataHelpers.SQL;

using System.Threading.Tasks;

[h_db_orm_type]
public delegate Task<HSPCommandResult> HAsyncSPCommandRoutine();


[h_db_orm_type]
public delegate Task<
        HSPCommandResultOutN<TOutData
        >> HAsyncSPCommandRoutineN<
        
        TOutData
        
        >()
        
        where TOutData : class;


[h_db_orm_type]
public delegate Task<HSPCommandResultRV> HAsyncSPCommandRoutineRV();


[h_db_orm_type]
public delegate Task<
        HSPCommandResultOutRVN<TOutData
        >> HAsyncSPCommandRoutineRVN<
        
        TOutData
        
        >()
        
        where TOutData : class;



/// <summary>
/// This shares its name with the non-generic HAsyncSPCommandRoutineRV above; C# tells them apart by
/// the number of type parameters, so callers pick one by whether they supply TOutData.
/// </summary>
[h_db_orm_type]
public delegate Task<
        HSPCommandResultOutRV<TOutData
        >> HAsyncSPCommandRoutineRV<
        
        TOutData
        
        >()
        
        where TOutData : class;


[h_db_orm_type]
public delegate Task<
        HSPCommandResultOut<TOutData
        >> HAsyncSPCommandRoutine<
        
        TOutData
        
        >()
        
        where TOutData : class;
