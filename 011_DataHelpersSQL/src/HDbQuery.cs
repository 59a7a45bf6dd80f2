namespace DataHelpers.SQL;


using System.Data.SqlClient;
using static DataHelpers.SQL.HQueryExecContextBase;

using static bratalio.local;

/// <summary>
///<para lang="en">Performs database queries.</para>
///<para lang="ru">Осуществляет доступ к базе данных и делает запросы.</para>
///</summary>
[h_db_orm_type]
[async_local]
[sync_only_disposable]
public class HDbQuery : HQueryExecContextBase
{
    #region SELECT execution in contexts
    #region SELECT execution

    /// <summary>
    ///<para lang="en">
    /// Creates and runs query in an inner block using a <see cref="SqlDataReader"/> instance
    /// for parsing resulting rows into items of result set.
    /// (It is assumed to be async alternative for <see cref="DoCommand{RSet_Item}(SqlCommand)" />
    /// method call.)
    /// </para>
    ///<para lang="ru">
    /// Создает и выполняет запрос, не полагаясь на INSERT INTO EXEC.
    /// </para>
    ///</summary>
    [async_local]
    public static async Task<List<RSet_Item>> DoReaderCommand_A<RSet_Item>(SqlCommand command) where RSet_Item : new()
    {
        // The reader result may be null when no result set came back. VerifyRSet turns that into
        // an HDatabaseException, so callers of this method never receive null.
        // ConfigureAwait(false) lets the rest of the method resume on any thread.
        return VerifyRSet(await NakedDoReaderCommand_A<RSet_Item>(command).ConfigureAwait(false));
    }

    /// <summary><inheritdoc cref="DoReaderCommand_A{RSet_Item}(SqlCommand)" path="/summary/node()" /></summary>
    [async_local]
    public static async Task<List<RSet_Item>> DoReaderCommand_A<RSet_Item>(string commandText) where RSet_Item : new()
    {
        // Same contract as the SqlCommand overload: a null result from the reader becomes an
        // exception rather than a null list.
        return VerifyRSet(await NakedDoReaderCommand_A<RSet_Item>(commandText).ConfigureAwait(false));
    }

    /// <summary><inheritdoc cref="DoReaderCommand_A{RSet_Item}(SqlCommand)" path="/summary/node()" /></summary>
    [async_local]
    public static async Task<List<RSet_Item>> DoReaderCommand_A<RSet_Item>(string commandText, params SqlParameter[] sqlParams) where RSet_Item : new()
    {
        // Same null-to-exception rule as the other overloads. The parameters are passed through
        // unchanged to the unverified variant.
        return VerifyRSet(await NakedDoReaderCommand_A<RSet_Item>(commandText, sqlParams).ConfigureAwait(false));
    }

    /// <summary>
    ///<para lang="en">
    /// Runs a query built from <paramref name="commandTextFmt" /> and <paramref name="args" />
    /// like <see cref="DoReaderCommand_A{RSet_Item}(SqlCommand)" /> does.
    /// </para>
    ///</summary>
    [async_local]
    public static async Task<List<RSet_Item>> DoReaderCommandFmt_A<RSet_Item>(string commandTextFmt, params object[] args) where RSet_Item : new()
    {
        // The formatted command text is built by NakedDoReaderCommandFmt_A, not here. This method
        // only adds the check that a result set was returned.
        return VerifyRSet(await NakedDoReaderCommandFmt_A<RSet_Item>(commandTextFmt, args).ConfigureAwait(false));
    }



    /// <summary>
    ///<para lang="en">
    /// Creates and runs query in an inner block using a <see cref="SqlDataReader"/> instance
    /// for parsing resulting rows into items of result set. (It is assumed to be async alternative for
    /// <see cref="DoCommandN{RSet_Item}(SqlCommand)" /> method call.) 
    /// </para>
    ///<para lang="ru">
    /// Создает и выполняет запрос, не полагаясь на INSERT INTO EXEC.
    /// </para>
    ///</summary>
    [async_local]
    public static Task<List<RSet_Item>> DoReaderCommandN_A<RSet_Item>(SqlCommand command) where RSet_Item : new()
    {
        // The N variants skip VerifyRSet, so the returned list may be null when no result set
        // arrived. Callers must check for null themselves. The task is returned directly without
        // awaiting, so exceptions surface when the caller awaits it.
        return NakedDoReaderCommand_A<RSet_Item>(command);
    }

    /// <summary><inheritdoc cref="DoReaderCommandN_A{RSet_Item}(SqlCommand)" path="/summary/node()" /></summary>
    [async_local]
    public static Task<List<RSet_Item>> DoReaderCommandN_A<RSet_Item>(string commandText) where RSet_Item : new()
    {
        // Unverified variant: the result may be null. No async state machine is created because
        // the task is passed straight through.
        return NakedDoReaderCommand_A<RSet_Item>(commandText);
    }

    /// <summary><inheritdoc cref="DoReaderCommandN_A{RSet_Item}(SqlCommand)" path="/summary/node()" /></summary>
    [async_local]
    public static Task<List<RSet_Item>> DoReaderCommandN_A<RSet_Item>(string commandText, params SqlParameter[] sqlParams) where RSet_Item : new()
    {
        // Unverified variant: the result may be null, and the parameters go through untouched.
        return NakedDoReaderCommand_A<RSet_Item>(commandText, sqlParams);
    }

    /// <summary>
    ///<para lang="en">
    /// Runs a query built from <paramref name="commandTextFmt" /> and <paramref name="args" />
    /// like <see cref="DoReaderCommandN_A{RSet_Item}(SqlCommand)" /> does.
    /// </para>
    ///</summary>
    [async_local]
    public static Task<List<RSet_Item>> DoReaderCommandFmtN_A<RSet_Item>(string commandTextFmt, params object[] args) where RSet_Item : new()
    {
        // Unverified formatted variant: the result may be null.
        return NakedDoReaderCommandFmt_A<RSet_Item>(commandTextFmt, args);
    }


    /// <summary>
    ///<para lang="en">Returns a value indicating that this instance exists in current scope.</para>
    ///<para lang="ru">Возвращает значение, указывающее, существует данный экземпляр в текущей области видимости.</para>
    ///</summary>
    public static bool HasData => HasCurrentInstance;

    /// <summary>
    ///<para lang="en">Returns a value indicating that this instance does not exist in current scope.</para>
    ///<para lang="ru">
    /// Возвращает значение, указывающее, не существует данный экземпляр в текущей области видимости.
    /// </para>
    ///</summary>
    public static bool NoData => !HasCurrentInstance;

    /// <summary>
    /// <para lang="en">Gets a value, treating <see cref="DBNull"/> as <c>null</c> of the specified type,</para>
    /// <para lang="ru">Получает значение с приведением значений <see cref="DBNull"/> к <c>null</c>.</para>
    /// </summary>
    /// <typeparam name="T">
    /// <para lang="en">Value type.</para>
    /// <para lang="ru">Тип значения.</para>
    /// </typeparam>
    /// <param name="fieldName">
    /// <para lang="en">Field name.</para>
    /// <para lang="ru">Имя поля.</para>
    /// </param>
    /// <param name="treatNullAsDefaultValue">
    /// <para lang="en">
    /// Returns default value of a <typeparamref name="T" /> type when the SQL value is <c>null</c>
    /// and the type is <c>not nullable</c>.
    /// </para>
    /// <para lang="ru">
    /// Возвращает значение по умолчанию типа <typeparamref name="T" /> для случаев, когда значение SQL равно <c>null</c>,
    /// а тип не допускает значения <c>null</c>.
    /// </para>
    /// </param>
    [async_local]
    [opt_result]
    public static T GetFieldValue<T>(string fieldName, bool treatNullAsDefaultValue = false)
    {
        // Outside a current query context there is no reader to read from, so the method falls
        // back to the default value instead of throwing.
        if (HasData)
        {
            // The procedure name is passed along so that field errors can name the stored
            // procedure. FieldIndexer supplies the cached column indexes for the current reader.
            return HDB.GetFieldValue<T>(
                ProcedureName,
                DataReader,
                fieldName,
                FieldIndexer,
                treatNullAsDefaultValue);
        }
        else
        {
            // With no current instance, the result is default(T): null for reference and nullable
            // types, and zero or false for value types. This happens regardless of
            // treatNullAsDefaultValue, so the result cannot be told apart from a real default
            // value.
            return default!;
        }
    }

    /// <summary>
    /// <para lang="en">Gets field index by its name. Index is cached beforehand so no need in <c>cached</c> methods normally.</para>
    /// <para lang="ru">Возвращает индекс поля по имени. Индекс, как правило, загодя кэшируется и методы с постфиксом cached не требуются.</para>
    /// </summary>
    /// <param name="fieldName">
    /// <para lang="en">Field name.</para>
    /// <para lang="ru">Имя поля.</para>
    /// </param>
    /// <param name="throwIfNotFound">
    /// <para lang="en">Throw exception if specified field is not found.</para>
    /// <para lang="ru">Бросить исключение, если заданное поле не найдено.</para>
    /// </param>
    [async_local]
    [opt_result]
    [opt_through_minus_1]
    public static int GetFieldIndex(string fieldName, bool throwIfNotFound = false)
    {
        // When there is no current context, -1 is returned and throwIfNotFound is ignored. The
        // method therefore never throws in that case, even when the caller asked it to.
        return HasData ?
            HDB.GetFieldIndex(ProcedureName, DataReader, fieldName, FieldIndexer, throwIfNotFound) :
            -1;
    }

    /// <summary>
    ///<para lang="en">Checks if current result set contains the specified column name.</para>
    ///<para lang="ru">Проверяет имеет ли текущий результат набора результатов указанное имя столбца.</para>
    ///</summary>
    [async_local]
    public static bool HasColumn(string fieldName)
    {
        // Any non-negative index means the column exists. The -1 returned when there is no context
        // also makes this false, so outside a query this reports the column as missing.
        return 0 <= GetFieldIndex(fieldName);
    }

    /// <summary>
    ///<para lang="en">Trims the specified string or returns empty string if null is passed.</para>
    ///<para lang="ru">Удаляет концевые пробелы в заданной строке или возвращает пустую строку.</para>
    ///</summary>
    public static string NormalizeStrValue(string str)
    {
        // Trim removes whitespace from both ends, not only trailing spaces. A null input gives an
        // empty string, so the result is never null.
        return str is not null ? str.Trim() : "";
    }

    /// <summary>
    ///<para lang="en">
    /// Returns the specified SELECT result if it is not <see langword="null" />.
    /// Throws an exception otherwise.
    /// </para>
    ///<para lang="ru">
    /// Возвращает заданный результат выполнения SELECT-запроса, если он не <see langword="null" />.
    /// В противном случае, вызывает исключение.
    /// </para>
    ///</summary>
    [async_local]
    public static List<RSet_Item> VerifyRSet<RSet_Item>(List<RSet_Item>? list)
    {
        // A null list means the result set was missing, not that it was empty. An empty list
        // passes through unchanged, so row-count checks are left to the caller.
        return list is not null ? list : throw new HDatabaseException(T("Database query has not returned expected result set.",
                                                                        "Запрос к базе данных не вернул ожидаемый резалт-сет."));
    }

    /// <summary>
    ///<para lang="en">
    /// Returns the specified SELECT result if it is not <see langword="null" />.
    /// Throws an exception otherwise.
    /// </para>
    ///<para lang="ru">
    /// Возвращает заданный результат выполнения SELECT-запроса, если он не <see langword="null" />.
    /// В противном случае, вызывает исключение.
    /// </para>
    ///</summary>
    [async_local]
    public static List<RSet_Item> VerifyRSet<RSet_Item>(List<RSet_Item>? list, [positive] int resultSetNo)
    {
        // The result set number is checked before the list, so an invalid number fails even when
        // the list is present. Numbering starts at 1, and 0 is rejected.
        arg_check.Positive(resultSetNo, nameof(resultSetNo));
        // The message includes the number passed in; for example, resultSetNo 2 reads "...expected
        // result set #2.". Unlike the procedure-name exceptions above, this one does not name the
        // stored procedure.
        return list is not null ? list : throw HDBExceptionCreator.New(
                                                T("Database query has not returned expected result set #{0}.",
                                                  "Запрос к базе данных не вернул ожидаемый резалт-сет #{0}."),
                                                    resultSetNo);
    }
    #endregion SELECT execution

    #region Selects into new async contexts
    /// <summary>
    ///<para lang="en">
    /// Performs query in async environment and evaluates passed code using passed command after
    /// <see cref="DbCommand.ExecuteReaderAsync()" /> in an inner block using a <see cref="SqlDataReader"/> instance for
    /// parsing resulting rows into items of result set. (It is assumed to be async alternative for
    /// <see cref="DoCommand{RSet_Item}(SqlCommand)" /> method call.)
    /// </para>
    ///<para lang="ru">
    /// Выполняет запрос в асинхронном контексте и вычисляет переданный код с использованием
    /// переданной команды после <see cref="DbCommand.ExecuteReaderAsync()" /> во внутреннем блоке с использованием
    /// экземпляра <see cref="SqlDataReader" /> для анализа результирующих строк в элементы набора результатов.
    /// (Предполагается, что это альтернатива асинхронному вызову метода
    /// <see cref="DoCommand{RSet_Item}(SqlCommand)" /> .)
    /// </para>
    ///</summary>
    [async_local]
    public static async Task<List<RSet_Item>> PerformSelect_A<RSet_Item>(SqlCommand command) where RSet_Item : new()
    {
        // The query runs inside the context that HDbQueryPerformer.Do_A sets up, so ProcedureName,
        // DataReader and HasData are available to the mapping code while the lambda runs. Null
        // results still become exceptions through DoReaderCommand_A.
        return await HDbQueryPerformer.Do_A<RSet_Item>(async () => await DoReaderCommand_A<RSet_Item>(command));
    }

    /// <summary><inheritdoc cref="PerformSelect_A{RSet_Item}(SqlCommand)" path="/summary/node()" /></summary>
    [async_local]
    public static async Task<List<RSet_Item>> PerformSelect_A<RSet_Item>(string commandText) where RSet_Item : new()
    {
        // Same as the SqlCommand overload: the query runs within a new performer context, and the
        // result is verified.
        return await HDbQueryPerformer.Do_A<RSet_Item>(async () => await DoReaderCommand_A<RSet_Item>(commandText));
    }

    /// <summary><inheritdoc cref="PerformSelect_A{RSet_Item}(SqlCommand)" path="/summary/node()" /></summary>
    [async_local]
    public static async Task<List<RSet_Item>> PerformSelect_A<RSet_Item>(string commandText, params SqlParameter[] sqlParams) where RSet_Item : new()
    {
        // The sqlParams array is captured by the lambda and read only when the performer invokes
        // it.
        return await HDbQueryPerformer.Do_A<RSet_Item>(async () => await DoReaderCommand_A<RSet_Item>(commandText, sqlParams));
    }

    /// <summary>
    ///<para lang="en">
    /// Performs a query built from <paramref name="commandTextFmt" /> and <paramref name="args" />
    /// like <see cref="PerformSelect_A{RSet_Item}(SqlCommand)" /> does.
    /// </para>
    ///</summary>
    [async_local]
    public static async Task<List<RSet_Item>> PerformSelectFmt_A<RSet_Item>(string commandTextFmt, params object[] args) where RSet_Item : new()
    {
        // The format arguments are captured and applied inside the performer context, and the
        // result is verified.
        return await HDbQueryPerformer.Do_A<RSet_Item>(async () => await DoReaderCommandFmt_A<RSet_Item>(commandTextFmt, args));
    }



    /// <summary>
    ///<para lang="en">
    /// Performs query in async environment and evaluates passed code using passed command after 
    /// <see cref="DbCommand.ExecuteReaderAsync()" /> in an inner block using a <see cref="SqlDataReader"/> instance for 
    /// parsing resulting rows into items of result set. (It is assumed to be async alternative for
    /// <see cref="DoCommandN{RSet_Item}(SqlCommand)" /> method call.)
    /// </para>
    ///<para lang="ru">
    /// Выполняет запрос в асинхронном контексте и вычисляет переданный код с использованием
    /// переданной команды после <see cref="DbCommand.ExecuteReaderAsync()" /> во внутреннем блоке с использованием
    /// экземпляра <see cref="SqlDataReader"/> для анализа результирующих строк в элементы набора результатов.
    /// (Предполагается, что это альтернатива асинхронному вызову метода
    /// <see cref="DoCommandN{RSet_Item}(SqlCommand)" /> .)
    /// </para>
    ///</summary>
    [async_local]
    public static async Task<List<RSet_Item>> PerformSelectN_A<RSet_Item>(SqlCommand command) where RSet_Item : new()
    {
        // HDbQueryPerformerN pairs with the unverified N reader methods, so the result may be null
        // here.
        return await HDbQueryPerformerN.Do_A<RSet_Item>(async () => await DoReaderCommandN_A<RSet_Item>(command));
    }

    /// <summary><inheritdoc cref="PerformSelectN_A{RSet_Item}(SqlCommand)" path="/summary/node()" /></summary>
    [async_local]
    public static async Task<List<RSet_Item>> PerformSelectN_A<RSet_Item>(string commandText) where RSet_Item : new()
    {
        // Unverified variant inside a new performer context; the result may be null.
        return await HDbQueryPerformerN.Do_A<RSet_Item>(async () => await DoReaderCommandN_A<RSet_Item>(commandText));
    }

    /// <summary><inheritdoc cref="PerformSelectN_A{RSet_Item}(SqlCommand)" path="/summary/node()" /></summary>
    [async_local]
    public static async Task<List<RSet_Item>> PerformSelectN_A<RSet_Item>(string commandText, params SqlParameter[] sqlParams) where RSet_Item : new()
    {
        // Unverified variant; the captured parameters are used when the performer invokes the
        // lambda.
        return await HDbQueryPerformerN.Do_A<RSet_Item>(async () => await DoReaderCommandN_A<RSet_Item>(commandText, sqlParams));
    }

    /// <summary>
    ///<para lang="en">
    /// Performs a query built from <paramref name="commandTextFmt" /> and <paramref name="args" />
    /// like <see cref="PerformSelectN_A{RSet_Item}(SqlCommand)" /> does.
    /// </para>
    ///</summary>
    [async_local]
    public static async Task<List<RSet_Item>> PerformSelectFmtN_A<RSet_Item>(string commandTextFmt, params object[] args) where RSet_Item : new()
    {
        // Unverified formatted variant inside a new performer context; the result may be null.
        return await HDbQueryPerformerN.Do_A<RSet_Item>(async () => await DoReaderCommandFmtN_A<RSet_Item>(commandTextFmt, args));
    }
    #endregion Selects into new async contexts
    #endregion SELECT execution in contexts
}
