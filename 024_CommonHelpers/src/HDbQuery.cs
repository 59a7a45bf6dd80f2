/*
 * Runs SELECT commands and turns the rows into lists of objects whose type has a parameterless
 * constructor. Every public async overload passes its input straight to CreateRSet_A or
 * CreateRSetFmt_A. The overload families differ only in the input they take (a ready SqlCommand,
 * raw text, text with SqlParameters, or a format string with arguments) and in the noData mode
 * they choose for an empty result. The field helpers read the current data through the static
 * DataReader, so what they return depends on whichever reader it exposes at the time of the call.
 * VerifyRSet checks lists that have already been built, throwing on null or empty.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Threading.Tasks;

namespace CommonHelpers
{
  /// <summary>
  /// PERFORMS READER SELECT DATA COMMANDS
  /// </summary>
  [HDbOrmType, HAsyncStatic, HSyncOnlyDisposable]
  public class HDbQuery : HQueryExecContextBase
  {
    /// <summary>
    /// All members are static, so an instance carries no state of its own.
    /// </summary>
    public HDbQuery()
    {
    }
    /// <summary>
    /// USE TO CREATE A LIST OF OBJECTS AS THE R-SET
    /// </summary>
    /// <param name="command">USE theDbQuery.CreateSelectCommand() TO CREATE THE SPECIFIED COMMAND, INCLUDING PARAMTERS</param>
    [HAsyncStatic, HOptionalResult]
    public static async Task<List<RSet_Item>> DoReaderCommand_A<RSet_Item>(SqlCommand command) where RSet_Item : new()
    {
      // No noData argument is passed, so an empty result is handled by CreateRSet_A's default
      // mode, unlike the N_A and PerformSelect families, which name their mode.
      var results = await CreateRSet_A<RSet_Item>(command).NoCtx();

      return results;
    }
    [HAsyncStatic, HOptionalResult]
    public static async Task<List<RSet_Item>> DoReaderCommand_A<RSet_Item>(string commandText) where RSet_Item : new()
    {
      var results = await CreateRSet_A<RSet_Item>(commandText).NoCtx();

      return results;
    }
    [HAsyncStatic, HOptionalResult]
    public static async Task<List<RSet_Item>> DoReaderCommand_A<RSet_Item>(string commandText, params SqlParameter[] sqlParams) where RSet_Item : new()
    {
      var results = await CreateRSet_A<RSet_Item>(commandText, sqlParams).NoCtx();

      return results;
    }
    [HAsyncStatic, HOptionalResult]
    public static async Task<List<RSet_Item>> DoReaderCommandFmt_A<RSet_Item>(string commandTextFmt, params object[] parameters) where RSet_Item : new()
    {
      // The format string and its arguments go unchanged to CreateRSetFmt_A, which decides how
      // they are combined into the command.
      var results = await CreateRSetFmt_A<RSet_Item>(commandTextFmt, parameters).NoCtx();

      return results;
    }

    /// <summary>
    /// USE TO CREATE A LIST OF OBJECTS AS THE R-SET. RETURNS NULL WHEN R-SET IS EMPTY
    /// </summary>
    [HAsyncStatic, HOptionalResult]
    public static async Task<List<RSet_Item>> DoReaderCommandN_A<RSet_Item>(SqlCommand command) where RSet_Item : new()
    {
      // Forwards exactly as PerformSelectN_A(SqlCommand) does, so the two names give the same
      // result for the same command.
      var results = await CreateRSet_A<RSet_Item>(command, noData: NoDataResultType.null_value).NoCtx();

      return results;
    }
    [HAsyncStatic, HOptionalResult]
    public static async Task<List<RSet_Item>> DoReaderCommandN_A<RSet_Item>(string commandText) where RSet_Item : new()
    {
      var results = await CreateRSet_A<RSet_Item>(commandText, noData: NoDataResultType.null_value).NoCtx();

      return results;
    }
    [HAsyncStatic, HOptionalResult]
    public static async Task<List<RSet_Item>> DoReaderCommandN_A<RSet_Item>(string commandText, params SqlParameter[] sqlParams) where RSet_Item : new()
    {
      var results = await CreateRSet_A<RSet_Item>(commandText, noData: NoDataResultType.null_value, sqlParams).NoCtx();

      return results;
    }
    [HAsyncStatic, HOptionalResult]
    public static async Task<List<RSet_Item>> DoReaderCommandFmtN_A<RSet_Item>(string commandTextFmt, params object[] parameters) where RSet_Item : new()
    {
      var results = await CreateRSetFmt_A<RSet_Item>(commandTextFmt, noData: NoDataResultType.null_value, parameters).NoCtx();

      return results;
    }

    /// <summary>
    /// PERFORMS THE SELECT COMMAND TO CREATE THE SPECIFIED R-SET.  IF R-SET IS EMPTY, THROWS EXCEPTION
    /// TO AVOID THROWING AN EXCEPTION, USE CreateRSet_A()
    /// </summary>
    [HAsyncStatic, HOptionalResult]
    public static async Task<List<RSet_Item>> PerformSelect_A<RSet_Item>(SqlCommand command) where RSet_Item : new()
    {
      // The throw_exception mode suits callers that cannot continue without at least one row, and
      // it spares them a separate VerifyRSet call.
      var results = await CreateRSet_A<RSet_Item>(command, noData: NoDataResultType.throw_exception).NoCtx();

      return results;
    }
    [HAsyncStatic, HOptionalResult]
    public static async Task<List<RSet_Item>> PerformSelect_A<RSet_Item>(string commandText) where RSet_Item : new()
    {
      var results = await CreateRSet_A<RSet_Item>(commandText, noData: NoDataResultType.throw_exception).NoCtx();

      return results;
    }
    [HAsyncStatic, HOptionalResult]
    public static async Task<List<RSet_Item>> PerformSelect_A<RSet_Item>(string commandText, params SqlParameter[] sqlParams) where RSet_Item : new()
    {
      var results = await CreateRSet_A<RSet_Item>(commandText, noData: NoDataResultType.throw_exception, sqlParams).NoCtx();

      return results;
    }
    [HAsyncStatic, HOptionalResult]
    public static async Task<List<RSet_Item>> PerformSelectFmt_A<RSet_Item>(string commandTextFmt, params object[] parameters) where RSet_Item : new()
    {
      var results = await CreateRSetFmt_A<RSet_Item>(commandTextFmt, noData: NoDataResultType.throw_exception, parameters).NoCtx();

      return results;
    }

    /// <summary>
    /// PERFORMS THE SELECT COMMAND TO CREATE THE SPECIFIED R-SET.  IF R-SET IS EMPTY. RETURNS NULL.
    /// </summary>
    [HAsyncStatic, HOptionalResult]
    public static async Task<List<RSet_Item>> PerformSelectN_A<RSet_Item>(SqlCommand command) where RSet_Item : new()
    {
      var results = await CreateRSet_A<RSet_Item>(command, noData: NoDataResultType.null_value).NoCtx();

      return results;
    }
    [HAsyncStatic, HOptionalResult]
    public static async Task<List<RSet_Item>> PerformSelectN_A<RSet_Item>(string commandText) where RSet_Item : new()
    {
      var results = await CreateRSet_A<RSet_Item>(commandText, noData: NoDataResultType.null_value).NoCtx();

      return results;
    }
    [HAsyncStatic, HOptionalResult]
    public static async Task<List<RSet_Item>> PerformSelectN_A<RSet_Item>(string commandText, params SqlParameter[] sqlParams) where RSet_Item : new()
    {
      var results = await CreateRSet_A<RSet_Item>(commandText, noData: NoDataResultType.null_value, sqlParams).NoCtx();

      return results;
    }
    [HAsyncStatic, HOptionalResult]
    public static async Task<List<RSet_Item>> PerformSelectFmtN_A<RSet_Item>(string commandTextFmt, params object[] parameters) where RSet_Item : new()
    {
      var results = await CreateRSetFmt_A<RSet_Item>(commandTextFmt, noData: NoDataResultType.null_value, parameters).NoCtx();

      return results;
    }

    //---------------------------------------------------------------------------

    public static bool HasData => DataReader.GetSqlReader().HasRows;

    /// <summary>
    /// Evaluated on every access against the reader current at that moment, and always the negation
    /// of HasData for that reader.
    /// </summary>
    public static bool NoData => DataReader.GetSqlReader().HasRows == false;

    [HAsyncStatic, HOptionalResult]
    public static T GetFieldValue<T>(string fieldName, bool treatNullAsDefaultValue = false)
    {
      // Only null is rejected here. An empty string still goes on to the index lookup.
      if (fieldName == null)
        throw new ArgumentException("Argument_FilterException", nameof(fieldName));

      int index = GetFieldIndex(fieldName);

      // The index >= 0 test comes first, so IsDBNull is never called with -1. For a missing field,
      // or when the flag is false, the index goes straight to DataReader.GetFieldValue. Example: a
      // DBNull int column with the flag set returns 0.
      if (treatNullAsDefaultValue && index >= 0 && DataReader.GetSqlReader().IsDBNull(index))
        return default(T);

      var fieldValue = DataReader.GetFieldValue<T>(index);

      return fieldValue;
    }

    [HAsyncStatic, HOptionalResult, HOptionalThroughMinusOne]
    public static int GetFieldIndex(string fieldName, bool throwIfNotFound = false)
    {
      if (fieldName == null)
        throw new ArgumentException("Argument_FilterException", nameof(fieldName));

      // The check below treats -1 from this lookup as the field not being found.
      int index = DbQueryStatic.GetFieldIndex(fieldName);

      if (index == -1)
      {
        // The flag defaults to false, so HasColumn and GetFieldValue both get -1 back rather than
        // an exception for an unknown field.
        if (throwIfNotFound)
          throw new Exception($"Selected data for database table does not contain field '{fieldName}'.");

        //  ELSE RETURN -1
      }

      return index;
    }
    [HAsyncStatic]
    public static bool HasColumn(string fieldName)
    {
      // A missing field yields false, but a null name still throws ArgumentException from
      // GetFieldIndex.
      return GetFieldIndex(fieldName) >= 0;
    }

    /// <summary>
    /// USE TO VERIFY THAT THE STRING HAS A VALID VALUE. USE SQL NULL VALUE IF TEXT VALUE IS NULL
    /// IMPLEMENTED TO SOLVE THE PROBLEM WITH NULL VALUES
    /// </summary>
    [HNotNull]
    public static string NormalizeStrValue([HOptional] string str)
    {
      // Only null is replaced, by C.NullString. Any other string, including an empty one, is
      // returned unchanged.
      return null == str ? C.NullString : str;
    }

    /// <summary>
    /// A LOT OF THE CODE THAT USES THIS FUNCTION COULD BETTER BE WRITTEN USING PerformSelect<RSet_Item>()
    /// </summary>
    [HAsyncStatic]
    public static List<RSet_Item> VerifyRSet<RSet_Item>(List<RSet_Item> list)
    {
      // Null is tested before emptiness, so IsEmpty never receives null. A non-empty list comes
      // back as the same instance, which lets the call wrap a query result inline.
      if (list == null)
        throw new Exception(WithException.NULL_VALUE);
      else if (E<List<RSet_Item>>.D.AnyItem.IsEmpty(list))
        throw new EmptyCollectionException();

      return list;
    }
    [HAsyncStatic]
    public static List<RSet_Item> VerifyRSet<RSet_Item>(List<RSet_Item> list, int resultSetNo)
    {
      // Same checks as the single-argument overload, with the result set number appended to each
      // message so the failing set can be identified.
      if (list == null)
        throw new Exception($"{WithException.NULL_VALUE} - resulSetNumber: {resultSetNo}");
      else if (E<List<RSet_Item>>.D.AnyItem.IsEmpty(list))
        throw new EmptyCollectionException($"Empty Collection - resulSetNumber: {resultSetNo}");

      return list;
    }
  }
}
