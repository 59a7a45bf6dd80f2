/*
 * Runs stored-procedure calls that return result sets and checks their outcome through a return
 * value plus status and message output parameters. An HSP instance is created with a procedure
 * name, which goes to the base class. The static members then use ProcedureName, Connection and
 * the outer transaction to build commands and to name the procedure in error texts. A typical call
 * path is PrepareCommand, which creates the command and attaches the three result parameters, then
 * a DoReaderCommand variant, then the checks on those parameters. The status and message parameter
 * names are process-wide static settings read each time a command is prepared.
 */
namespace CommonHelpers;

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Threading.Tasks;
using static HArgChecking;

[HDbOrmType]
[HAsyncStatic]
[HSyncOnlyDisposable]
public class HSP : HQueryExecContextBase
{
    /// <summary>
    /// Plain variants hand the work to the Naked reader helpers and return their list unchanged.
    /// The result is marked optional, and no result parameter is checked.
    /// </summary>
    [HAsyncStatic]
    [HOptionalResult]
    public static async Task<List<RSet_Item>> DoReaderCommand_A<RSet_Item>(SqlCommand command)
    where RSet_Item : new()
    {
        return await NakedDoReaderCommand_A<RSet_Item>(command).ConfigureAwait(false);
    }

    [HAsyncStatic]
    [HOptionalResult]
    public static async Task<List<RSet_Item>> DoReaderCommand_A<RSet_Item>(string commandText) where RSet_Item : new()
    {
        return await NakedDoReaderCommand_A<RSet_Item>(commandText).ConfigureAwait(false);
    }

    [HAsyncStatic]
    [HOptionalResult]
    public static async Task<List<RSet_Item>> DoReaderCommand_A<RSet_Item>(string commandText, params SqlParameter[] sqlParams)
    where RSet_Item : new()
    {
        return await NakedDoReaderCommand_A<RSet_Item>(
            commandText,
            sqlParams).ConfigureAwait(false);
    }

    /// <summary>
    /// Fmt variants pass the format string and its arguments through to NakedDoReaderCommandFmt_A,
    /// which decides how they are combined.
    /// </summary>
    [HAsyncStatic]
    [HOptionalResult]
    public static async Task<List<RSet_Item>> DoReaderCommandFmt_A<RSet_Item>(string commandTextFmt, params object[] parameters)
    where RSet_Item : new()
    {
        return await NakedDoReaderCommandFmt_A<RSet_Item>(
            commandTextFmt,
            parameters).ConfigureAwait(false);
    }

    /// <summary>
    /// Verify variants run the result-parameter check once the rows are read and the reader is
    /// closed (output and return values arrive only then), then require a result set; a null list
    /// throws even when the return value was 0. With null resultParameters only the result-set
    /// check applies.
    /// </summary>
    [HAsyncStatic]
    [HStrictResult]
    public static async Task<List<RSet_Item>> DoReaderCommandVerify_A<RSet_Item>(
    [HOptional] HSPResultParameters resultParameters,
    SqlCommand command)
    where RSet_Item : new()
    {
        var list = await NakedDoReaderCommand_A<RSet_Item>(command).ConfigureAwait(false);
        VerifyResultParamsIfNotNull(resultParameters);
        return VerifyRSet(list);
    }

    [HAsyncStatic]
    [HStrictResult]
    public static async Task<List<RSet_Item>> DoReaderCommandVerify_A<RSet_Item>(
    [HOptional] HSPResultParameters resultParameters,
    string commandText)
    where RSet_Item : new()
    {
        var list = await NakedDoReaderCommand_A<RSet_Item>(commandText).ConfigureAwait(false);
        VerifyResultParamsIfNotNull(resultParameters);
        return VerifyRSet(list);
    }

    [HAsyncStatic]
    [HStrictResult]
    public static async Task<List<RSet_Item>> DoReaderCommandVerify_A<RSet_Item>(
    [HOptional] HSPResultParameters resultParameters,
    string commandText,
    params SqlParameter[] sqlParams)
    where RSet_Item : new()
    {
        var list = await NakedDoReaderCommand_A<RSet_Item>(
            commandText,
            sqlParams).ConfigureAwait(false);
        VerifyResultParamsIfNotNull(resultParameters);
        return VerifyRSet(list);
    }

    [HAsyncStatic]
    [HStrictResult]
    public static async Task<List<RSet_Item>> DoReaderCommandVerifyFmt_A<RSet_Item>(
    [HOptional] HSPResultParameters resultParameters,
    string commandTextFmt,
    params object[] parameters)
    where RSet_Item : new()
    {
        var list = await NakedDoReaderCommandFmt_A<RSet_Item>(
            commandTextFmt,
            parameters).ConfigureAwait(false);
        VerifyResultParamsIfNotNull(resultParameters);
        return VerifyRSet(list);
    }

    /// <summary>
    /// N variants require resultParameters and throw when the return value is not 0. They still
    /// return the list as read, null included, without a result-set check; the parameter check runs
    /// only after the list has been read.
    /// </summary>
    [HAsyncStatic]
    [HOptionalResult]
    public static async Task<List<RSet_Item>> DoReaderCommandVerifyN_A<RSet_Item>(
    HSPResultParameters resultParameters,
    SqlCommand command)
    where RSet_Item : new()
    {
        var list = await NakedDoReaderCommand_A<RSet_Item>(command).ConfigureAwait(false);
        VerifyResultParameters(resultParameters);
        return list;
    }

    [HAsyncStatic]
    [HOptionalResult]
    public static async Task<List<RSet_Item>> DoReaderCommandVerifyN_A<RSet_Item>(
    HSPResultParameters resultParameters,
    string commandText)
    where RSet_Item : new()
    {
        var list = await NakedDoReaderCommand_A<RSet_Item>(commandText).ConfigureAwait(false);
        VerifyResultParameters(resultParameters);
        return list;
    }

    [HAsyncStatic]
    [HOptionalResult]
    public static async Task<List<RSet_Item>> DoReaderCommandVerifyN_A<RSet_Item>(
    HSPResultParameters resultParameters,
    string commandText,
    params SqlParameter[] sqlParams)
    where RSet_Item : new()
    {
        var list = await NakedDoReaderCommand_A<RSet_Item>(
            commandText,
            sqlParams).ConfigureAwait(false);
        VerifyResultParameters(resultParameters);
        return list;
    }

    [HAsyncStatic]
    [HOptionalResult]
    public static async Task<List<RSet_Item>> DoReaderCommandVerifyFmtN_A<RSet_Item>(
    HSPResultParameters resultParameters,
    string commandTextFmt,
    params object[] parameters)
    where RSet_Item : new()
    {
        var list = await NakedDoReaderCommandFmt_A<RSet_Item>(
            commandTextFmt,
            parameters).ConfigureAwait(false);
        VerifyResultParameters(resultParameters);
        return list;
    }

    public HSP(string procedureName) : base(NN(procedureName))
    {
    }

    /// <summary>
    /// Volatile, so a name set through SpecifyStatusParameterName on one thread is seen by others.
    /// AddResultParameters reads it on every call, so a change affects only commands prepared
    /// afterwards.
    /// </summary>
    [HThreadSafe] static volatile string _StatusParameterName_ = "Status";
    [HThreadSafe] static volatile string _MessageParameterName_ = "Message";

    [HThreadSafe]
    public static string StatusParameterName => _StatusParameterName_;
    [HThreadSafe]
    public static string MessageParameterName => _MessageParameterName_;

    /// <summary>
    /// Resolved on every access; it names the procedure for command creation and in every error
    /// message below.
    /// </summary>
    [HAsyncStatic]
    [HNotNull]
    public static string ProcedureName => StrictGetProcedureName();

    /// <summary>
    /// Delegates to HDB, adding the current procedure name; treatNullAsDefaultValue is passed
    /// through unchanged.
    /// </summary>
    [HOptionalResult]
    public static T GetOutputParameterValue<T>(SqlParameter parameter, bool treatNullAsDefaultValue = false)
    {
        return HDB.GetOutputParameterValue<T>(ProcedureName, parameter, treatNullAsDefaultValue);
    }

    /// <summary>
    /// Null when there is no current outer connection, in which case the command is created with a
    /// null transaction.
    /// </summary>
    [HAsyncStatic]
    [HOptionalValue]
    static SqlTransaction OuterTransaction => HOuterConnection.Current?.Transaction;

    /// <summary>
    /// Returns the command together with its result parameters. Both must be kept, since the checks
    /// after execution read the parameter objects, not the command.
    /// </summary>
    [HAsyncStatic]
    public static (HSPResultParameters resultParameters, SqlCommand command) PrepareCommand()
    {
        var command = HDB.CreateSPCommandEx(Connection, OuterTransaction, ProcedureName);
        var resultParameters = AddResultParameters(command);
        return (resultParameters, command);
    }

    [HAsyncStatic]
    public static (HSPResultParameters resultParameters, SqlCommand command) PrepareCommand(params SqlParameter[] sqlParams)
    {
        var command = HDB.CreateSPCommandEx(Connection, OuterTransaction, ProcedureName, sqlParams);
        var resultParameters = AddResultParameters(command);
        return (resultParameters, command);
    }

    /// <summary>
    /// Adds an int return value, a nullable uniqueidentifier output under StatusParameterName, and
    /// a nullable nvarchar output of size -1 (nvarchar(max) in SQL Server) under
    /// MessageParameterName. The procedure has to declare output parameters with those two names.
    /// </summary>
    public static HSPResultParameters AddResultParameters(SqlCommand command)
    {
        var retValue = HSqlParam.AddRetValue(command, SqlDbType.Int, 4);
        var status = HSqlParam.AddNullableOut(command, StatusParameterName, SqlDbType.UniqueIdentifier);
        var message = HSqlParam.AddNullableOut(command, MessageParameterName, SqlDbType.NVarChar, -1);
        return new HSPResultParameters(retValue, status, message);
    }

    [HOptionalResult]
    public static int RetValue(HSPResultParameters resultParameters)
    {
        VerifyNotNull(resultParameters);
        return HDB.GetSPReturnValue(ProcedureName, resultParameters.RetValue);
    }

    [HOptionalResult]
    public static Guid Status(HSPResultParameters resultParameters)
    {
        VerifyNotNull(resultParameters);
        // A null or DBNull status maps to Guid.Empty, which HasStatus treats as no status.
        object value = resultParameters.Status.Value;
        return (value == null || value is DBNull) ? Guid.Empty : (Guid)value;
    }

    [HOptionalResult]
    public static string OutMessage(HSPResultParameters resultParameters)
    {
        VerifyNotNull(resultParameters);
        // A non-string value such as DBNull yields null. A whitespace-only message trims to empty
        // and is replaced by a localized placeholder, so a blank message is still reported.
        string outMessage = resultParameters.OutMessage.Value as string;
        if (outMessage == null) return null;
        outMessage = outMessage.Trim();
        return outMessage != "" ? outMessage : HLocal.TEXT("Empty message has been returned by database query.", "Пустое сообщение было возвращено запросом к БД.");
    }

    /// <summary>
    /// Only a return value of exactly 0 counts as success; for example, 1 and -1 both fail.
    /// </summary>
    public static bool Success(HSPResultParameters resultParameters)
    {
        return RetValue(resultParameters) == 0;
    }

    public static void VerifySuccess(HSPResultParameters resultParameters)
    {
        VerifyNotNull(resultParameters);

        if (!Success(resultParameters))
        {
            throw HDBExceptionCreator.Create(
                HLocal.TEXT(
                    "Stored procedure [{0}] has unexpectedly returned non-successful result.",
                    "Хранимая процедура [{0}] неожиданно вернула неуспешный результат."),
                ProcedureName);
        }
    }

    public static bool HasStatus(HSPResultParameters resultParameters) => Status(resultParameters) != Guid.Empty;

    public static void VerifyStatusEmpty(HSPResultParameters resultParameters)
    {
        VerifyNotNull(resultParameters);

        if (HasStatus(resultParameters))
        {
            throw HDBExceptionCreator.Create(
                HLocal.TEXT(
                    "Stored procedure [{0}] has unexpectedly returned non-empty status.",
                    "Хранимая процедура [{0}] неожиданно вернула непустой статус."),
                ProcedureName);
        }
    }

    public static void VerifyResultParameters(HSPResultParameters resultParameters)
    {
        VerifyNotNull(resultParameters);

        // When VerifySuccess throws an HDatabaseException, the output message is appended after a
        // line break. For example, the text becomes "Stored procedure [p] has unexpectedly
        // returned non-successful result." followed by the message. With no message the original
        // exception is rethrown as is; the rebuilt exception carries only the combined text.
        try
        {
            VerifySuccess(resultParameters);
        }
        catch (HDatabaseException e)
        {
            var om = OutMessage(resultParameters);
            if (om == null) throw;
            throw new HDatabaseException(e.Message + "\r\n" + om);
        }
    }

    static void VerifyResultParamsIfNotNull(HSPResultParameters resultParameters)
    {
        if (resultParameters != null) VerifyResultParameters(resultParameters);
    }

    /// <summary>
    /// Affects every later AddResultParameters call on any thread; a null value is rejected.
    /// </summary>
    [HThreadSafe]
    public static void SpecifyStatusParameterName(string value)
    {
        _StatusParameterName_ = VerifyNotNull(value);
    }

    [HThreadSafe]
    public static void SpecifyMessageParameterName(string value)
    {
        _MessageParameterName_ = VerifyNotNull(value);
    }

    [HAsyncStatic]
    public static List<RSet_Item> VerifyRSet<RSet_Item>([HOptional] List<RSet_Item> list)
    {
        return list ?? throw HDBExceptionCreator.Create(
            HLocal.TEXT(
                "Stored procedure [{0}] has not generetad expected result set.",
                "Хранимая процедура [{0}] не сгенерировала ожидаемый резалт-сет."),
            ProcedureName);
    }

    /// <summary>
    /// Numbered form for callers that read several result sets. It throws HDatabaseException
    /// directly with the set number, e.g. #2, and the text passes through AppendProcNameToMessage.
    /// </summary>
    [HAsyncStatic]
    public static List<RSet_Item> VerifyRSet<RSet_Item>([HOptional] List<RSet_Item> list, int resultSetNo)
    {
        return list ?? throw new HDatabaseException(
            AppendProcNameToMessage(
                HString.FormatAsText(
                    HLocal.TEXT(
                        @"Database query has not returned expected result set #{0}.",
                        @"Запрос к базе данных не вернул ожидаемый резалт-сет #{0}."),
                    resultSetNo)));
    }

    /// <summary>
    /// Same null check as VerifyRSet, for a single output object; TOutData is limited to reference
    /// types so that null can signal absence.
    /// </summary>
    [HAsyncStatic]
    public static TOutData VerifyOutData<TOutData>([HOptional] TOutData output) where TOutData : class
    {
        return output ?? throw HDBExceptionCreator.Create(
            HLocal.TEXT(
                "Stored procedure [{0}] has not generetad expected output data.",
                "Хранимая процедура [{0}] не сгенерировала ожидаемые выходные данные."),
            ProcedureName);
    }
}
