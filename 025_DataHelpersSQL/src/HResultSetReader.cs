/*
 * Public static helpers that read typed values from the reader held in `__local_class.reader`,
 * usable without deriving from a base type. Every method takes the field name explicitly; there is
 * no `[CallerMemberName]` form, so the name is passed exactly as given to the reader. The same
 * three null policies apply. The plain methods cast and substitute a default only when their flag
 * is true. The _N methods throw IsDBNullException on DBNull. The leading-underscore methods return
 * null for DBNull.
 */
using System;
using global::bratalio;

namespace DataHelpers.SQL;

/// <summary>
/// Has only static members; what they return depends on the reader behind `__local_class` at the
/// moment of the call.
/// </summary>
[h_db_orm_type]
public class HResultSetReader
{
    /// <summary>
    /// T is unconstrained. With the flag false, a DBNull value is cast directly, which throws for
    /// most T. With it true, DBNull yields default(T), e.g. null for string or 0 for int.
    /// </summary>
    [async_local]
    [opt_result]
    // ReSharper disable once InconsistentNaming
    public static T GET<T>(string fieldName, bool treatNullAsDefaultValue = false) => treatNullAsDefaultValue && __local_class.reader.IsDBNull(fieldName) ? default(T) : (T)__local_class.reader[fieldName];

    /// <summary>
    /// Value-type form of GET; the cast is an unboxing, so a field boxed as short and read with
    /// `VAL&lt;int&gt;` throws InvalidCastException.
    /// </summary>
    [async_local]
    [opt_result]
    // ReSharper disable once InconsistentNaming
    public static T VAL<T>(string fieldName, bool treatNullAsDefaultValue = false) where T : struct => treatNullAsDefaultValue && __local_class.reader.IsDBNull(fieldName) ? default(T) : (T)__local_class.reader[fieldName];

    [async_local]
    // ReSharper disable once InconsistentNaming
    public static bool EXISTS(string fieldName)
    {
        // Compares each field name with fieldName, ignoring case, and stops at the first match;
        // each call costs one pass over FieldCount.
        for (var i = 0; i < __local_class.reader.FieldCount; i++)
            if (string.Equals(__local_class.reader.GetName(i), fieldName, StringComparison.OrdinalIgnoreCase))
                return true;
        // No field matched, including when the reader has no fields.
        return false;
    }

    #region IDX

    /// <summary>
    /// Returns the position reported by the reader's GetOrdinal; EXISTS is the probe that reports
    /// absence as false.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    public static int IDX(string fieldName) => __local_class.reader.GetOrdinal(fieldName);

    #endregion

    #region STR

    /// <summary>
    /// With the flag false, DBNull reaches the reference cast and throws InvalidCastException; with
    /// it true, DBNull becomes string.Empty.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    public static string STR(string fieldName, bool treatNullAsEmpty = false) => treatNullAsEmpty && __local_class.reader.IsDBNull(fieldName) ? string.Empty : (string) __local_class.reader[fieldName];

    #endregion

    #region NS

    /// <summary>
    /// Same logic as STR.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    public static string NS(string fieldName, bool treatNullAsEmpty = false) => treatNullAsEmpty && __local_class.reader.IsDBNull(fieldName) ? string.Empty : (string) __local_class.reader[fieldName];

    #endregion

    #region INT

    /// <summary>
    /// The field's boxed value must be exactly int. With the flag true, IsDBNull runs before the
    /// indexer and DBNull gives 0.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    public static int INT(string fieldName, bool treatNullAsZero = false) => treatNullAsZero && __local_class.reader.IsDBNull(fieldName) ? 0 : (int) __local_class.reader[fieldName];

    #endregion

    #region BIGINT

    /// <summary>
    /// Requires a boxed long; with the flag true, DBNull gives 0L.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    public static long BIGINT(string fieldName, bool treatNullAsZero = false) => treatNullAsZero && __local_class.reader.IsDBNull(fieldName) ? 0L : (long) __local_class.reader[fieldName];

    #endregion

    #region FP

    /// <summary>
    /// Requires a boxed double; with the flag true, DBNull gives 0d.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    public static double FP(string fieldName, bool treatNullAsZero = false) => treatNullAsZero && __local_class.reader.IsDBNull(fieldName) ? 0d : (double) __local_class.reader[fieldName];

    #endregion

    #region DEC

    /// <summary>
    /// Requires a boxed decimal; with the flag true, DBNull gives 0m.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    public static decimal DEC(string fieldName, bool treatNullAsZero = false) => treatNullAsZero && __local_class.reader.IsDBNull(fieldName) ? 0m : (decimal) __local_class.reader[fieldName]; /*(2002-03-07)*/

    #endregion

    #region BOOL

    /// <summary>
    /// When the flag is true and the field is DBNull, the left operand is false and false is
    /// returned without indexing. Otherwise the stored bool is unboxed.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    public static bool BOOL(string fieldName, bool treatNullAsFalse = false) => !(treatNullAsFalse && __local_class.reader.IsDBNull(fieldName)) && (bool) __local_class.reader[fieldName];

    #endregion

    #region DT

    /// <summary>
    /// Unboxes a DateTime with no null flag, so DBNull throws InvalidCastException.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    public static DateTime DT(string fieldName) => (DateTime) __local_class.reader[fieldName];

    #endregion

    #region UTC

    /// <summary>
    /// Same unboxing as DT; no UTC conversion or Kind check is done.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    public static DateTime UTC(string fieldName) => (DateTime) __local_class.reader[fieldName];

    #endregion

    #region GUID

    /// <summary>
    /// With the flag true, DBNull gives Guid.Empty, which cannot be told apart from a stored
    /// Guid.Empty.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    public static Guid GUID(string fieldName, bool treatNullAsEmpty = false) => treatNullAsEmpty && __local_class.reader.IsDBNull(fieldName) ? Guid.Empty : (Guid) __local_class.reader[fieldName];

    #endregion

    #region BINARY

    /// <summary>
    /// With the flag true, DBNull gives a shared zero-length array.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    public static byte[] BINARY(string fieldName, bool treatNullAsEmpty = false) => treatNullAsEmpty && __local_class.reader.IsDBNull(fieldName) ? Array.Empty<byte>() : (byte[]) __local_class.reader[fieldName];

    #endregion

    #region NULLABLE

    /// <summary>
    /// DBNull throws IsDBNullException carrying fieldName rather than returning null; any other
    /// value is unboxed into T?.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    public static T? VAL_N<T>(string fieldName) where T : struct =>
        __local_class.reader.IsDBNull(fieldName) ? throw new IsDBNullException(fieldName) : (T?) __local_class.reader[fieldName];

    /// <summary>
    /// A DBNull field throws, so the result is the stored string.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    public static string STR_N(string fieldName) =>
        __local_class.reader.IsDBNull(fieldName) ? throw new IsDBNullException(fieldName) : (string) __local_class.reader[fieldName];

    [async_local]
    // ReSharper disable once InconsistentNaming
    public static string NS_N(string fieldName) =>
        __local_class.reader.IsDBNull(fieldName) ? throw new IsDBNullException(fieldName) : (string) __local_class.reader[fieldName];

    /// <summary>
    /// Checks IsDBNull, then indexes the field a second time to unbox into int?.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    public static int? INT_N(string fieldName) =>
        __local_class.reader.IsDBNull(fieldName) ? throw new IsDBNullException(fieldName) : (int?) __local_class.reader[fieldName];

    /// <summary>
    /// A boxed int throws InvalidCastException here, since unboxing into long? does not widen.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    public static long? BIGINT_N(string fieldName) =>
        __local_class.reader.IsDBNull(fieldName) ? throw new IsDBNullException(fieldName) : (long?) __local_class.reader[fieldName];

    [async_local]
    // ReSharper disable once InconsistentNaming
    public static double? FP_N(string fieldName) =>
        __local_class.reader.IsDBNull(fieldName) ? throw new IsDBNullException(fieldName) : (double?) __local_class.reader[fieldName];

    [async_local]
    // ReSharper disable once InconsistentNaming
    public static decimal? DEC_N(string fieldName) =>
        __local_class.reader.IsDBNull(fieldName) ? throw new IsDBNullException(fieldName) : (decimal?) __local_class.reader[fieldName]; /*(2002-03-07)*/

    [async_local]
    // ReSharper disable once InconsistentNaming
    public static bool? BOOL_N(string fieldName) =>
        __local_class.reader.IsDBNull(fieldName) ? throw new IsDBNullException(fieldName) : (bool?) __local_class.reader[fieldName];

    [async_local]
    // ReSharper disable once InconsistentNaming
    public static DateTime? DT_N(string fieldName) =>
        __local_class.reader.IsDBNull(fieldName) ? throw new IsDBNullException(fieldName) : (DateTime?) __local_class.reader[fieldName];

    /// <summary>
    /// Same as DT_N; no UTC handling.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    public static DateTime? UTC_N(string fieldName) =>
        __local_class.reader.IsDBNull(fieldName) ? throw new IsDBNullException(fieldName) : (DateTime?) __local_class.reader[fieldName];

    [async_local]
    // ReSharper disable once InconsistentNaming
    public static Guid? GUID_N(string fieldName) =>
        __local_class.reader.IsDBNull(fieldName) ? throw new IsDBNullException(fieldName) : (Guid?) __local_class.reader[fieldName];

    [async_local]
    // ReSharper disable once InconsistentNaming
    public static byte[] BINARY_N(string fieldName) =>
        __local_class.reader.IsDBNull(fieldName) ? throw new IsDBNullException(fieldName) : (byte[]) __local_class.reader[fieldName];

    #endregion

    #region NULLABLE with default value

    /// <summary>
    /// DBNull maps to null, keeping a missing value apart from zero or empty values.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    public static T? _VAL<T>(string fieldName) where T : struct => __local_class.reader.IsDBNull(fieldName) ? (T?) null : (T?) __local_class.reader[fieldName];

    /// <summary>
    /// Null for DBNull rather than string.Empty.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    public static string _STR(string fieldName) => __local_class.reader.IsDBNull(fieldName) ? (string) null : (string) __local_class.reader[fieldName];

    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    public static string _NS(string fieldName) => __local_class.reader.IsDBNull(fieldName) ? (string) null : (string) __local_class.reader[fieldName];

    /// <summary>
    /// Null for DBNull; a non-int boxed value throws InvalidCastException.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    public static int? _INT(string fieldName) => __local_class.reader.IsDBNull(fieldName) ? (int?) null : (int?) __local_class.reader[fieldName];

    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    public static long? _BIGINT(string fieldName) => __local_class.reader.IsDBNull(fieldName) ? (long?) null : (long?) __local_class.reader[fieldName];

    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    public static double? _FP(string fieldName) => __local_class.reader.IsDBNull(fieldName) ? (double?) null : (double?) __local_class.reader[fieldName];

    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    public static decimal? _DEC(string fieldName) => __local_class.reader.IsDBNull(fieldName) ? (decimal?) null : (decimal?) __local_class.reader[fieldName]; /*(2002-03-07)*/

    /// <summary>
    /// Null, true or false, following the field.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    public static bool? _BOOL(string fieldName) => __local_class.reader.IsDBNull(fieldName) ? (bool?) null : (bool?) __local_class.reader[fieldName];

    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    public static DateTime? _DT(string fieldName) => __local_class.reader.IsDBNull(fieldName) ? (DateTime?) null : (DateTime?) __local_class.reader[fieldName];

    /// <summary>
    /// Same body as _DT.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    public static DateTime? _UTC(string fieldName) => __local_class.reader.IsDBNull(fieldName) ? (DateTime?) null : (DateTime?) __local_class.reader[fieldName];

    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    public static Guid? _GUID(string fieldName) => __local_class.reader.IsDBNull(fieldName) ? (Guid?) null : (Guid?) __local_class.reader[fieldName];

    /// <summary>
    /// Null for DBNull, so a missing value and a zero-length array stay distinct.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    public static byte[] _BINARY(string fieldName) => __local_class.reader.IsDBNull(fieldName) ? (byte[]) null : (byte[]) __local_class.reader[fieldName];

    #endregion
}
