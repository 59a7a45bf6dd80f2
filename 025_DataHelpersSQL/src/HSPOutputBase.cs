using System;
using System.Data;
using System.Data.SqlClient;
using bratalio;

namespace DataHelpers.SQL;

/// <summary>
/// Base for stored-procedure output types. Values come from SqlParameter.Value, and DBNull is
/// detected with the IsDBNull extension on the value.
/// </summary>
[h_db_orm_type]
public abstract class HSPOutputBase : property_nn_base
{
    #region GET

    /// <summary>
    /// With the flag false, a DBNull value fails the cast to a value type T. With the flag true,
    /// DBNull gives default(T).
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    [opt_result]
    protected static T GET<T>(SqlParameter parameter, bool treatNullAsDefaultValue = false) => treatNullAsDefaultValue && parameter.Value.IsDBNull() ? default(T) : (T)parameter.Value;

    #endregion

    /*  GET  ->  VAL/STR/INT/FP/DEC/BOOL/DT/UTC  */

    #region output value methods

    /*  use [3] Non-Nullable simple types, and 3 methods cost VARIANT CONDITIONS:
     *      ① NOT-NULL
     *      ② If Null: A-Treat_Access; B-Treat_Default
     *  
     *  use [8] nullable objects of method GetValue, and only 1 simple method cost ONE VARIANT CONDITIONS:
     *      ① NOT_DBNUL
     */

    #region VAL
    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    [opt_result]
    protected static T VAL<T>(SqlParameter parameter, bool treatNullAsDefaultValue = false) where T : struct => treatNullAsDefaultValue && parameter.Value.IsDBNull() ? default(T) : (T)parameter.Value;

    #endregion

    #region STR

    /// <summary>
    /// With the flag true, DBNull becomes string.Empty; otherwise the string cast of DBNull throws.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    protected static string STR(SqlParameter parameter, bool treatNullAsEmpty = false) => treatNullAsEmpty && parameter.Value.IsDBNull() ? string.Empty : (string) parameter.Value;

    #endregion

    #region NS

    /// <summary>
    /// Same behaviour as STR.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    protected static string NS(SqlParameter parameter, bool treatNullAsEmpty = false) => treatNullAsEmpty && parameter.Value.IsDBNull() ? string.Empty : (string) parameter.Value;

    #endregion

    #region INT

    /// <summary>
    /// Unboxing cast: the parameter value must be an int. With the flag true, DBNull becomes 0.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    protected static int INT(SqlParameter parameter, bool treatNullAsZero = false) => treatNullAsZero && parameter.Value.IsDBNull() ? 0 : (int) parameter.Value;

    #endregion

    #region BIGINT

    /// <summary>
    /// The value must be a long. With the flag true, DBNull becomes 0L.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    protected static long BIGINT(SqlParameter parameter, bool treatNullAsZero = false) => treatNullAsZero && parameter.Value.IsDBNull() ? 0L : (long) parameter.Value;

    #endregion

    #region FP

    /// <summary>
    /// The value must be a double. With the flag true, DBNull becomes 0d.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    protected static double FP(SqlParameter parameter, bool treatNullAsZero = false) => treatNullAsZero && parameter.Value.IsDBNull() ? 0d : (double) parameter.Value;

    #endregion

    #region DEC

    /// <summary>
    /// The value must be a decimal. With the flag true, DBNull becomes 0m.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    protected static decimal DEC(SqlParameter parameter, bool treatNullAsZero = false) => treatNullAsZero && parameter.Value.IsDBNull() ? 0m : (decimal) parameter.Value; /*(2002-03-07)*/

    #endregion

    #region BOOL

    /// <summary>
    /// With the flag true, DBNull short-circuits to false.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    protected static bool BOOL(SqlParameter parameter, bool treatNullAsFalse = false) => !(treatNullAsFalse && parameter.Value.IsDBNull()) && (bool) parameter.Value;

    #endregion

    #region DT

    /// <summary>
    /// No null handling: DBNull fails the cast.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    protected static DateTime DT(SqlParameter parameter) => (DateTime) parameter.Value;

    #endregion

    #region UTC

    /// <summary>
    /// Same body as DT, with no UTC conversion.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    protected static DateTime UTC(SqlParameter parameter) => (DateTime) parameter.Value;

    #endregion

    #region GUID

    /// <summary>
    /// With the flag true, DBNull becomes Guid.Empty.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    protected static Guid GUID(SqlParameter parameter, bool treatNullAsEmpty = false) => treatNullAsEmpty && parameter.Value.IsDBNull() ? Guid.Empty : (Guid) parameter.Value;

    #endregion

    #region BINARY

    /// <summary>
    /// With the flag true, DBNull becomes the shared empty array.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    protected static byte[] BINARY(SqlParameter parameter, bool treatNullAsEmpty = false) => treatNullAsEmpty && parameter.Value.IsDBNull() ? Array.Empty<byte>() : (byte[]) parameter.Value;

    #endregion
    #endregion
    #region NULLABLE

    /// <summary>
    /// Never returns null: DBNull throws IsDBNullException carrying ParameterName.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    protected static T? VAL_N<T>(SqlParameter parameter) where T : struct =>
        parameter.Value.IsDBNull() ? throw new IsDBNullException(parameter.ParameterName) : (T?) parameter.Value;

    /// <summary>
    /// DBNull throws, reporting ParameterName.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    protected static string STR_N(SqlParameter parameter) => parameter.Value.IsDBNull() ? throw new IsDBNullException(parameter.ParameterName) : (string) parameter.Value;

    /// <summary>
    /// DBNull throws, reporting ParameterName.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    protected static string NS_N(SqlParameter parameter) => parameter.Value.IsDBNull() ? throw new IsDBNullException(parameter.ParameterName) : (string) parameter.Value;

    /// <summary>
    /// DBNull throws. The value must be an int.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    protected static int? INT_N(SqlParameter parameter) =>
        parameter.Value.IsDBNull() ? throw new IsDBNullException(parameter.ParameterName) : (int?) parameter.Value;

    /// <summary>
    /// DBNull throws. The value must be a long.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    protected static long? BIGINT_N(SqlParameter parameter) =>
        parameter.Value.IsDBNull() ? throw new IsDBNullException(parameter.ParameterName) : (long?) parameter.Value;

    /// <summary>
    /// DBNull throws. The value must be a double.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    protected static double? FP_N(SqlParameter parameter) =>
        parameter.Value.IsDBNull() ? throw new IsDBNullException(parameter.ParameterName) : (double?) parameter.Value;

    /// <summary>
    /// DBNull throws. The value must be a decimal.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    protected static decimal? DEC_N(SqlParameter parameter) =>
        parameter.Value.IsDBNull() ? throw new IsDBNullException(parameter.ParameterName) : (decimal?) parameter.Value; /*(2002-03-07)*/

    /// <summary>
    /// DBNull throws. The value must be a bool.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    protected static bool? BOOL_N(SqlParameter parameter) =>
        parameter.Value.IsDBNull() ? throw new IsDBNullException(parameter.ParameterName) : (bool?) parameter.Value;

    /// <summary>
    /// DBNull throws.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    protected static DateTime? DT_N(SqlParameter parameter) =>
        parameter.Value.IsDBNull() ? throw new IsDBNullException(parameter.ParameterName) : (DateTime?) parameter.Value;

    /// <summary>
    /// Same as DT_N, with no UTC conversion.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    protected static DateTime? UTC_N(SqlParameter parameter) =>
        parameter.Value.IsDBNull() ? throw new IsDBNullException(parameter.ParameterName) : (DateTime?) parameter.Value;

    /// <summary>
    /// DBNull throws.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    protected static Guid? GUID_N(SqlParameter parameter) =>
        parameter.Value.IsDBNull() ? throw new IsDBNullException(parameter.ParameterName) : (Guid?) parameter.Value;

    /// <summary>
    /// DBNull throws.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    protected static byte[] BINARY_N(SqlParameter parameter) =>
        parameter.Value.IsDBNull() ? throw new IsDBNullException(parameter.ParameterName) : (byte[]) parameter.Value;

    #endregion

    #region NULLABLE with default value

    /// <summary>
    /// DBNull maps to null; a non-null value must match T exactly.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    protected static T? _VAL<T>(SqlParameter parameter) where T : struct => parameter.Value.IsDBNull() ? (T?) null : (T?) parameter.Value;

    /// <summary>
    /// DBNull maps to null.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    protected static string _STR(SqlParameter parameter) => parameter.Value.IsDBNull() ? (string) null : (string) parameter.Value;

    /// <summary>
    /// DBNull maps to null.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    protected static string _NS(SqlParameter parameter) => parameter.Value.IsDBNull() ? (string) null : (string) parameter.Value;

    /// <summary>
    /// DBNull maps to null.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    protected static int? _INT(SqlParameter parameter) => parameter.Value.IsDBNull() ? (int?) null : (int?) parameter.Value;

    /// <summary>
    /// DBNull maps to null.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    protected static long? _BIGINT(SqlParameter parameter) => parameter.Value.IsDBNull() ? (long?) null : (long?) parameter.Value;

    /// <summary>
    /// DBNull maps to null.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    protected static double? _FP(SqlParameter parameter) => parameter.Value.IsDBNull() ? (double?) null : (double?) parameter.Value;

    /// <summary>
    /// DBNull maps to null.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    protected static decimal? _DEC(SqlParameter parameter) => parameter.Value.IsDBNull() ? (decimal?) null : (decimal?) parameter.Value; /*(2002-03-07)*/

    /// <summary>
    /// DBNull maps to null.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    protected static bool? _BOOL(SqlParameter parameter) => parameter.Value.IsDBNull() ? (bool?) null : (bool?) parameter.Value;

    /// <summary>
    /// DBNull maps to null.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    protected static DateTime? _DT(SqlParameter parameter) => parameter.Value.IsDBNull() ? (DateTime?) null : (DateTime?) parameter.Value;

    /// <summary>
    /// Same as _DT, with no UTC conversion.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    protected static DateTime? _UTC(SqlParameter parameter) => parameter.Value.IsDBNull() ? (DateTime?) null : (DateTime?) parameter.Value;

    /// <summary>
    /// DBNull maps to null.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    protected static Guid? _GUID(SqlParameter parameter) => parameter.Value.IsDBNull() ? (Guid?) null : (Guid?) parameter.Value;

    /// <summary>
    /// DBNull maps to null, not an empty array.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    protected static byte[] _BINARY(SqlParameter parameter) => parameter.Value.IsDBNull() ? (byte[]) null : (byte[]) parameter.Value;

    #endregion
}
