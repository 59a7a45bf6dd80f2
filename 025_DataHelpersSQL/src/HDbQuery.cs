/*
 * Runs SQL SELECT commands asynchronously and maps each result into a list of items of a type with
 * a parameterless constructor, and offers static helpers that inspect the columns and values of
 * the current DataReader. The public DoReaderCommand wrappers forward to the PerformSelect
 * methods. The non-N forms await the matching N form on the thread pool and turn a null list into
 * QueryException, while the N forms pass null through. Each N form opens an async_scope around its
 * command text, parameters or command, then calls AsyncTaskCSharp.SqlReader_ToNewListN on a pool
 * thread. The format variants first rewrite numbered placeholders into @p parameters.
 */
#nullable enable
namespace DataHelpers.SQL;

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using bratalio;

/// <summary>
/// Every member declared here is static, so callers share the class-wide DataReader and
/// GetResultSetIndex state rather than holding an instance.
/// </summary>
[h_db_orm_type]
[sync_only_disposable]
[async_local]
public class HDbQuery : HQueryExecContextBase
    {
    /// <summary>
    /// Ado.net 方法集的简单封装，引发通用异常 `QueryException`。
    /// </summary>
    [async_local]
    static public
    async Task<List<RSet_Item>>
    DoReaderCommand_A
        <
        RSet_Item
        >
            (
            SqlCommand  command
            )
            where RSet_Item : new()
        {
        // Awaiting unwraps the list here; a null list cannot reach the caller because
        // PerformSelect_A has already turned it into QueryException.
        return await
            PerformSelect_A<RSet_Item>
                (
                command
                );
        }

    /// <summary>
    /// Ado.net 方法集的简单封装，引发通用异常 `QueryException`。
    /// </summary>
    [async_local]
    static public
    async Task<List<RSet_Item>>
    DoReaderCommand_A
        <
        RSet_Item
        >
        (
            string      commandText
        )
            where RSet_Item : new()
        {
        return await
            PerformSelect_A<RSet_Item>
                (
                commandText
                );
        }

    /// <summary>
    /// Ado.net 方法集的简单封装，引发通用异常 `QueryException`。
    /// </summary>
    [async_local]
    static public
    async Task<List<RSet_Item>>
    DoReaderCommand_A
        <
        RSet_Item
        >
            (
            string      commandText,
            params SqlParameter[] sqlParams
            )
            where RSet_Item : new()
        {
        // The params array lets callers pass zero or more SqlParameter values inline, and the same
        // array object is handed down unchanged.
        return await
            PerformSelect_A<RSet_Item>
                (
                commandText,
                sqlParams
                );
        }

    /// <summary>
    /// Ado.net 方法集的简单封装，引发通用异常 `QueryException`。
    /// </summary>
    [async_local]
    static public
    async Task<List<RSet_Item>>
    DoReaderCommandFmt_A
        <
        RSet_Item
        >
            (
            string commandTextFmt,
            params object[] args
            )
            where RSet_Item : new()
        {
        // The args are not spliced into the SQL as text; PerformSelectFmtN_A turns each one into
        // an @p parameter.
        return await
            PerformSelectFmt_A<RSet_Item>
                (
                commandTextFmt,
                args
                );
        }

    /// <summary>
    /// Ado.net 方法集的简单封装，引发通用异常 `QueryException`。
    /// </summary>
    [async_local]
    static public
    Task<List<RSet_Item>?>
    DoReaderCommandN_A
        <
        RSet_Item
        >
            (
            SqlCommand  command
            )
            where RSet_Item : new()
        {
        // The task is returned without awaiting, so no extra state machine is built and a null
        // list reaches the caller as null.
        return
            PerformSelectN_A<RSet_Item>
                (
                command
                );
        }

    /// <summary>
    /// Ado.net 方法集的简单封装，引发通用异常 `QueryException`。
    /// </summary>
    [async_local]
    static public
    Task<List<RSet_Item>?>
    DoReaderCommandN_A
        <
        RSet_Item
        >
        (
            string      commandText
        )
            where RSet_Item : new()
        {
        return
            PerformSelectN_A<RSet_Item>
                (
                commandText
                );
        }

    /// <summary>
    /// Ado.net 方法集的简单封装，引发通用异常 `QueryException`。
    /// </summary>
    [async_local]
    static public
    Task<List<RSet_Item>?>
    DoReaderCommandN_A
        <
        RSet_Item
        >
            (
            string      commandText,
            params SqlParameter[] sqlParams
            )
            where RSet_Item : new()
        {
        return
            PerformSelectN_A<RSet_Item>
                (
                commandText,
                sqlParams
                );
        }

    /// <summary>
    /// Ado.net 方法集的简单封装，引发通用异常 `QueryException`。
    /// </summary>
    [async_local]
    static public
    Task<List<RSet_Item>?>
    DoReaderCommandFmtN_A
        <
        RSet_Item
        >
            (
            string commandTextFmt,
            params object[] args
            )
            where RSet_Item : new()
        {
        // The same placeholder-to-parameter rewrite as DoReaderCommandFmt_A applies, but a null
        // result is returned rather than thrown.
        return
            PerformSelectFmtN_A<RSet_Item>
                (
                commandTextFmt,
                args
                );
        }

    //////// Ado.net simple wrappers end. ////////

    static public
    bool HasData
        {
        get
            {
            // This reports on whatever reader DataReader currently returns, not on any list
            // produced by the PerformSelect methods.
            return DataReader.HasRows;
            }
        }

    static public
    bool NoData
        {
        get
            {
            // Defined as the exact negation of HasData, so the two can never disagree for the same
            // reader.
            return !DataReader.HasRows;
            }
        }

    [async_local]
    [opt_result]
    static public
    T? GetFieldValue<T>(string fieldName, bool treatNullAsDefaultValue = false)
        {
        // Passing false makes a missing column come back as -1 instead of throwing, which lets
        // this method return default.
        int curIf = GetFieldIndex(fieldName, false);

        if (curIf < 0)
            {
            // For a missing column the caller gets default(T): null for reference and nullable
            // types, 0 for int, false for bool.
            return default;
            }

        object rawValue = DataReader.GetValue(curIf);

        // Without treatNullAsDefaultValue, a DBNull value falls through to the cast below, which
        // throws unless T can hold a DBNull, such as object.
        if (treatNullAsDefaultValue && rawValue is DBNull)
            {
            return default;
            }

        // This is an unboxing cast, so T must match the stored type exactly; a boxed Int32 cast to
        // long throws InvalidCastException.
        T value = (T)rawValue;

        return value;
        }

    [async_local]
    [opt_result]
    [opt_through_minus_1]
    static public
    int GetFieldIndex(string fieldName, bool throwIfNotFound = false)
        {
        // Reading DataReader once keeps every call inside the loop on the same reader.
        IDataRecord reader = DataReader;

        Int32 iFind = -1;
        // FieldCount is read once into cCols and compared against on each pass.
        for (int iCol = 0, cCols = reader.FieldCount; iCol < cCols; ++iCol)
            {
            string colName = reader.GetName(iCol);

            // The == comparison is ordinal and case-sensitive, and the break keeps the first
            // match. With columns Id, Name, Id, "Id" gives 0 and "name" gives -1.
            if (colName == fieldName)
                {
                iFind = iCol;
                break;
                }
            }

        // -1 is the only not-found marker, and it becomes an exception only when the caller asks
        // for one.
        if (iFind == -1 && throwIfNotFound)
            {
            // 如果 throw 选项打开，则只能找到 str 或引发异常.
            throw new ExecTerm.QueryException($"HopperDb.HelperForDb.GetFieldIndex({fieldName}) not found.");
            }

        return iFind;
        }

    /// <summary>
    /// 若字段存在，则返回 true，否则 false.
    /// </summary>
    [async_local]
    static public
    bool HasColumn(string fieldName)
        {
        int fieldIndex = GetFieldIndex(fieldName);
        // The default throwIfNotFound of false guarantees a -1 result instead of an exception, so
        // this test is enough.
        return fieldIndex != -1;
        }

    /// <summary>
    /// Trailing whitespace is removed first, so "ab   " becomes "ab", and then the null-string
    /// check can replace the whole result.
    /// </summary>
    public
    static
    string NormalizeStrValue(string str)
        {
        // 做字符截断是为了去掉 nchar / char 类型操作字段不足区域 padding 上去的空字符.
        //
        string str1 = str.TrimEnd(null);

        // 对来自外部的 NULL 字符串进行规范化.
        if (HS.IsNullString(str))
            {
            // The check runs on the untrimmed input str, and when it matches, the trimmed value is
            // discarded for NORMALIZED_NULL_STRING.
            str1 = NORMALIZED_NULL_STRING;
            }

        return str1;
        }

    [async_local]
    static public
    List<RSet_Item> VerifyRSet<RSet_Item>(List<RSet_Item> list)
        {
        // Defaults to result set number 1.
        return VerifyRSet(list, 1);
        }

    [async_local]
    static public
    List<RSet_Item> VerifyRSet<RSet_Item>(List<RSet_Item> list, [positive] int resultSetNo)
        {
        // The list is accepted only when resultSetNo equals GetResultSetIndex(); for example,
        // asking for 2 while index 1 is current throws.
        if (resultSetNo != GetResultSetIndex())
            {
            throw new QueryException($"Requested resultSet{resultSetNo} required is not actually the present one.");
            }

        // On success the same list instance is returned, so the call can wrap an expression
        // inline.
        return list;
        }

    [async_local]
    static public
    async Task<List<RSet_Item>>
    PerformSelect_A
        <
        RSet_Item
        >
            (
            SqlCommand  command
            )
            where RSet_Item : new()
        {
        // The scope is disposed only after the awaited task finishes, because the await sits
        // inside the using block.
        using (new async_scope(command))
            {
            System.Threading.Tasks.Task<List<RSet_Item>> task =
                Task.Run
                    (
                    async()=>
                        {
                        // The awaited PerformSelectN_A opens its own async_scope, so the command
                        // is wrapped by two nested scopes.
                        List<RSet_Item>? resultList = await
                            PerformSelectN_A<RSet_Item>(command);

                        // This turns the nullable result into the non-null contract of the _A
                        // forms.
                        if (resultList == null)
                            {
                            throw new QueryException("HDbQuery.PerformSelect_A() 's underlying PerformSelectN_A() returns null.");
                            }

                        return resultList;
                        }
                    );

            // Awaiting rethrows the QueryException from the lambda to the caller.
            return await task;
            }
        }

    [async_local]
    static public
    async Task<List<RSet_Item>>
    PerformSelect_A
        <
        RSet_Item
        >
            (
            string      commandText
            )
            where RSet_Item : new()
        {
        using (new async_scope(commandText))
            {
            System.Threading.Tasks.Task<List<RSet_Item>> task =
                Task.Run
                    (
                    async()=>
                        {
                        List<RSet_Item>? resultList = await
                            PerformSelectN_A<RSet_Item>(commandText);

                        if (resultList == null)
                            {
                            throw new QueryException("HDbQuery.PerformSelect_A() 's underlying PerformSelectN_A() returns null.");
                            }

                        return resultList;
                        }
                    );

            return await task;
            }
        }

    [async_local]
    static public
    async Task<List<RSet_Item>>
    PerformSelect_A
        <
        RSet_Item
        >
            (
            string      commandText,
            params SqlParameter[] sqlParams
            )
            where RSet_Item : new()
        {
        using (new async_scope(commandText, sqlParams))
            {
            System.Threading.Tasks.Task<List<RSet_Item>> task =
                Task.Run
                    (
                    async()=>
                        {
                        List<RSet_Item>? resultList = await
                            PerformSelectN_A<RSet_Item>(commandText, sqlParams);

                        if (resultList == null)
                            {
                            throw new QueryException("HDbQuery.PerformSelect_A() 's underlying PerformSelectN_A() returns null.");
                            }

                        return resultList;
                        }
                    );

            return await task;
            }
        }

    [async_local]
    static public
    async Task<List<RSet_Item>>
    PerformSelectFmt_A
        <
        RSet_Item
        >
            (
            string      commandTextFmt,
            params object[] args
            )
            where RSet_Item : new()
        {
        // No scope is opened here because PerformSelectFmtN_A opens one after the placeholders
        // have been rewritten.
        var task =
            Task.Run
                (
                async()=>
                    {
                    List<RSet_Item>? resultList = await
                        PerformSelectFmtN_A<RSet_Item>(commandTextFmt, args);

                    if (resultList == null)
                        {
                        throw new QueryException("HDbQuery.PerformSelect_A() 's underlying PerformSelectN_A() returns null.");
                        }

                    return resultList;
                    }
                );

        return await task;
        }

    [async_local]
    static public
    async Task<List<RSet_Item>?>
    PerformSelectN_A
        <
        RSet_Item
        >
            (
            SqlCommand  command
            )
            where RSet_Item : new()
        {
        // The scope wraps the whole awaited Task.Run and is disposed after the list is produced or
        // an exception escapes.
        using (
                  var scope = new async_scope(command)
              )
            {
            List<RSet_Item>? resultList
                =
                await Task.Run
                    (
                    async()=>
                        {
                        // SqlReader_ToNewListN is synchronous, so this call ties up the pool
                        // thread while the reader runs.
                        List<RSet_Item>? retList = AsyncTaskCSharp.SqlReader_ToNewListN<RSet_Item>(command);

                        return retList;
                        }
                    );

            // A null list is returned unchanged; only the non-N forms reject it.
            return resultList;
            }
        }

    [async_local]
    static public
    async Task<List<RSet_Item>?>
    PerformSelectN_A
        <
        RSet_Item
        >
            (
            string      commandText
            )
            where RSet_Item : new()
        {
        using (
                  var scope = new async_scope(commandText)
              )
            {
            List<RSet_Item>? resultList
                =
                await Task.Run
                    (
                    async()=>
                        {
                        List<RSet_Item>? retList = AsyncTaskCSharp.SqlReader_ToNewListN<RSet_Item>(commandText);

                        return retList;
                        }
                    );

            return resultList;
            }
        }

    [async_local]
    static public
    async Task<List<RSet_Item>?>
    PerformSelectN_A
        <
        RSet_Item
        >
            (
            string      commandText,
            params SqlParameter[] sqlParams
            )
            where RSet_Item : new()
        {
        using (
                  var scope = new async_scope(commandText, sqlParams)
              )
            {
            List<RSet_Item>? resultList
                =
                await Task.Run
                    (
                    async()=>
                        {
                        List<RSet_Item>? retList = AsyncTaskCSharp.SqlReader_ToNewListN<RSet_Item>(commandText, sqlParams);

                        return retList;
                        }
                    );

            return resultList;
            }
        }

    [async_local]
    static public
    async Task<List<RSet_Item>?>
    PerformSelectFmtN_A
        <
        RSet_Item
        >
            (
            string      commandTextFmt,
            params object[] args
            )
            where RSet_Item : new()
        {
        // Each placeholder {i} becomes the parameter @p{i}, which carries args[i]: the values are sent
        // as SQL parameters and never become command text.
        object[] paramNames = new object[args.Length];
        // paramNames and sqlParams are sized from args and share each index, so placeholder {i}
        // and @p{i} always refer to args[i].
        SqlParameter[] sqlParams = new SqlParameter[args.Length];
        for (int i = 0; i < args.Length; ++i)
            {
            paramNames[i] = "@p" + i;
            // A null argument is sent as DBNull.Value, so (5, null) yields @p0 = 5 and @p1 =
            // DBNull.Value.
            sqlParams[i] = new SqlParameter("@p" + i, args[i] ?? DBNull.Value);
            }
        // For example, "WHERE A = {0} AND B = {1}" becomes "WHERE A = @p0 AND B = @p1". Literal
        // braces must be doubled, and a placeholder index beyond args, such as {1} with one arg,
        // throws FormatException before any scope opens.
        string commandText = string.Format(commandTextFmt, paramNames);

        // The scope receives the rewritten text and the built parameters, not the original format
        // string and args.
        using (
                  var scope = new async_scope(commandText, sqlParams)
              )
            {
            List<RSet_Item>? resultList
                =
                await Task.Run
                    (
                    async()=>
                        {
                        List<RSet_Item>? retList = AsyncTaskCSharp.SqlReader_ToNewListN<RSet_Item>(commandText, sqlParams);

                        return retList;
                        }
                    );

            return resultList;
            }
        }
    }
