/*
 * Reads typed values from the current row of the reader held in `__local_class.reader`, through
 * protected static helpers that derived row types call from their property getters. Most type
 * families come in three shapes: an explicit column name plus a null flag, a no-argument form
 * whose column name the compiler fills in through `[CallerMemberName]`, and a flag-first form that
 * also uses the caller's name. There are three null policies. The plain helpers cast the raw value
 * and fail on DBNull unless the flag substitutes a default. The _N helpers throw
 * IsDBNullException. The leading-underscore helpers map DBNull to null. Every helper indexes the
 * one reader behind `__local_class`, so what they return depends on where that reader stands when
 * a getter runs.
 */
using System;
using global::System.Data;
using System.Runtime.CompilerServices;
using global::bratalio;

namespace DataHelpers.SQL;

/// <summary>
/// Every member shown is static, so a derived type maps a column just by writing a property whose
/// getter calls a helper with no arguments; for example, property Total with getter `DEC()` reads
/// column "Total".
/// </summary>
[h_db_orm_type]
public abstract class HResultSetItemBase : property_nn_base
{
	[async_local]
	protected static bool has_data { get; }

	[async_local]
    protected static bool no_data { get; }

    /// <summary>
    /// T is unconstrained, so it may be a reference type. With the flag false, a DBNull value goes
    /// straight into the cast, which throws InvalidCastException for most T but passes through
    /// unchanged when T is object. With the flag true, IsDBNull is checked first and default(T) is
    /// returned, e.g. 0 for int or null for string.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    [opt_result]
    protected static T GET<T>(string columnName, bool treatNullAsDefaultValue = false) => treatNullAsDefaultValue && __local_class.reader.IsDBNull(columnName) ? default(T) : (T)__local_class.reader[columnName];
    
    /// <summary>
    /// A call with no arguments binds here and the compiler supplies the calling member's name. A
    /// call with one string argument also binds here rather than to the (string, bool) overload,
    /// because C# prefers the candidate that needs no default filled in. Both behave the same when
    /// the flag is false.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    protected static T GET<T>([CallerMemberName] string propertyName = "") => (T)__local_class.reader[propertyName];

    /// <summary>
    /// The flag comes first so it can be combined with the caller-supplied name: inside property
    /// Qty, `GET&lt;int&gt;(true)` returns 0 when column "Qty" is DBNull. The &amp;&amp;
    /// short-circuits, so with false the column is indexed once and IsDBNull is never called.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    [opt_result]
    protected static T GET<T>(bool treatNullAsDefaultValue, [CallerMemberName] string propertyName = "") => treatNullAsDefaultValue && __local_class.reader.IsDBNull(propertyName) ? default(T) : (T)__local_class.reader[propertyName];
    
    /*  GET  ->  VAL/STR/INT/FP/DEC/BOOL/DT/UTC  */

    #region read value methods

    /*  use [3] Non-Nullable simple types, and 3 methods cost VARIANT CONDITIONS:
     *      ① NOT-NULL
     *      ② If Null: A-Treat_Access; B-Treat_Default
     *  
     *  use [8] nullable objects of method GetValue, and only 1 simple method cost ONE VARIANT CONDITIONS:
     *      ① NOT_DBNUL
     */

    #region VAL

    //VAL
    // Summary:
    //     Gets the value of the specified column in its native format given the column
    //     name.
    //
    // Parameters:
    //   name:
    //     The column name.
    //
    // Returns:
    //     The value of the specified column.
    
    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    [opt_result]
    protected static T VAL<T>(string columnName, bool treatNullAsDefaultValue = false) where T : struct => treatNullAsDefaultValue && __local_class.reader.IsDBNull(columnName) ? default(T) : (T)__local_class.reader[columnName];
 
    /// <summary>
    /// Value-type form of GET, so default(T) is the zero value rather than null. The cast is an
    /// unboxing: if the boxed type differs, e.g. a short read as `VAL&lt;int&gt;`, it throws
    /// InvalidCastException instead of converting. A DBNull column throws the same way.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    protected static T VAL<T>([CallerMemberName] string propertyName = "") where T : struct => (T)__local_class.reader[propertyName];

    /// <summary>
    /// When the flag is true and the column is not null, the name is looked up twice, once by
    /// IsDBNull and once by the indexer.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    [opt_result]
    protected static T VAL<T>(bool treatNullAsDefaultValue, [CallerMemberName] string propertyName = "") where T : struct => treatNullAsDefaultValue && __local_class.reader.IsDBNull(propertyName) ? default(T) : (T)__local_class.reader[propertyName];

    #endregion

    #region EXISTS

    //EXISTS
    /// <summary>
    /// indicate Column IS EXIST or not
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    protected static bool EXISTS([CallerMemberName] string propertyName = "")
    {
        // Linear scan over every field name using a case-insensitive ordinal comparison, stopping
        // at the first match. It answers presence with true or false without going through
        // GetOrdinal, which IDX relies on.
        for (var i = 0; i < __local_class.reader.FieldCount; i++)
            if (string.Equals(__local_class.reader.GetName(i), propertyName, StringComparison.OrdinalIgnoreCase))
                return true;
        // Reached when no field name matched, which includes a reader with zero fields.
        return false;
    }
    #endregion

    #region IDX

    //IDX
    // Summary:
    //     Return the index of the named field.
    //
    // Parameters:
    //   name:
    //     The name of the field to find.
    //
    // Returns:
    //     The index of the named field.

    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    protected static int IDX([CallerMemberName] string propertyName = "") => __local_class.reader.GetOrdinal(propertyName);

    #endregion

    #region STR

    //STR
    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    protected static string STR(string columnName, bool treatNullAsEmpty = false) => treatNullAsEmpty && __local_class.reader.IsDBNull(columnName) ? string.Empty : (string) __local_class.reader[columnName];

    /// <summary>
    /// The cast is a reference cast, so a DBNull column throws InvalidCastException here; the flag
    /// overload or _STR handles nullable columns.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    protected static string STR([CallerMemberName] string propertyName = "") => (string) __local_class.reader[propertyName];

    /// <summary>
    /// With the flag true, DBNull yields string.Empty rather than null, so a stored empty string
    /// and a null column look the same; _STR keeps them apart.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    protected static string STR(bool treatNullAsEmpty, [CallerMemberName] string propertyName = "") => treatNullAsEmpty && __local_class.reader.IsDBNull(propertyName) ? string.Empty : (string) __local_class.reader[propertyName];

    #endregion

    #region NS

    //NS
    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    protected static string NS(string columnName, bool treatNullAsEmpty = false) => treatNullAsEmpty && __local_class.reader.IsDBNull(columnName) ? string.Empty : (string) __local_class.reader[columnName];

    /// <summary>
    /// Same body as the matching STR helper; it reads the column named after the calling member.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    protected static string NS([CallerMemberName] string propertyName = "") => (string) __local_class.reader[propertyName];

    /// <summary>
    /// Same logic as the flag form of STR: DBNull becomes string.Empty only when the flag is true,
    /// and otherwise the cast throws.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    protected static string NS(bool treatNullAsEmpty, [CallerMemberName] string propertyName = "") => treatNullAsEmpty && __local_class.reader.IsDBNull(propertyName) ? string.Empty : (string) __local_class.reader[propertyName];

    #endregion

    #region INT

    //INT
    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    protected static int INT(string columnName, bool treatNullAsZero = false) => treatNullAsZero && __local_class.reader.IsDBNull(columnName) ? 0 : (int) __local_class.reader[columnName];

    /// <summary>
    /// Unboxes to int, so the column's boxed type must be exactly int; a boxed long or short throws
    /// InvalidCastException, and so does DBNull.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    protected static int INT([CallerMemberName] string propertyName = "") => (int) __local_class.reader[propertyName];

    /// <summary>
    /// With the flag true, DBNull gives 0, so a stored 0 cannot be told apart from a null column;
    /// _INT returns null instead.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    protected static int INT(bool treatNullAsZero, [CallerMemberName] string propertyName = "") => treatNullAsZero && __local_class.reader.IsDBNull(propertyName) ? 0 : (int) __local_class.reader[propertyName];

    #endregion

    #region BIGINT

    //BIGINT
    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    protected static long BIGINT(string columnName, bool treatNullAsZero = false) => treatNullAsZero && __local_class.reader.IsDBNull(columnName) ? 0L : (long) __local_class.reader[columnName];

    /// <summary>
    /// Requires a boxed long; an int-typed value throws InvalidCastException here rather than
    /// widening.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    protected static long BIGINT([CallerMemberName] string propertyName = "") => (long) __local_class.reader[propertyName];

    /// <summary>
    /// DBNull becomes 0L only when the flag is true; otherwise the unboxing cast throws.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    protected static long BIGINT(bool treatNullAsZero, [CallerMemberName] string propertyName = "") => treatNullAsZero && __local_class.reader.IsDBNull(propertyName) ? 0L : (long) __local_class.reader[propertyName];

    #endregion

    #region FP

    //FP
    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    protected static double FP(string columnName, bool treatNullAsZero = false) => treatNullAsZero && __local_class.reader.IsDBNull(columnName) ? 0d : (double) __local_class.reader[columnName];

    /// <summary>
    /// Requires a boxed double; a boxed float or decimal throws instead of being converted.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    protected static double FP([CallerMemberName] string propertyName = "") => (double) __local_class.reader[propertyName];

    /// <summary>
    /// With the flag true, DBNull yields 0d; the stored value is otherwise returned exactly as
    /// unboxed.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    protected static double FP(bool treatNullAsZero, [CallerMemberName] string propertyName = "") => treatNullAsZero && __local_class.reader.IsDBNull(propertyName) ? 0d : (double) __local_class.reader[propertyName];

    #endregion

    #region DEC

    //DEC
    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    protected static decimal DEC(string columnName, bool treatNullAsZero = false) => treatNullAsZero && __local_class.reader.IsDBNull(columnName) ? 0m : (decimal) __local_class.reader[columnName]; /*(2002-03-07)*/

    /// <summary>
    /// Requires a boxed decimal; the value is returned as stored, with no rounding or scaling here.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    protected static decimal DEC([CallerMemberName] string propertyName = "") => (decimal) __local_class.reader[propertyName]; /*(2002-03-07)*/

    /// <summary>
    /// DBNull becomes 0m only when the flag is true.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    protected static decimal DEC(bool treatNullAsZero, [CallerMemberName] string propertyName = "") => treatNullAsZero && __local_class.reader.IsDBNull(propertyName) ? 0m : (decimal) __local_class.reader[propertyName]; /*(2002-03-07)*/

    #endregion

    #region BOOL

    //BOOL
    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    protected static bool BOOL(string columnName, bool treatNullAsFalse = false) => !(treatNullAsFalse && __local_class.reader.IsDBNull(columnName)) && (bool) __local_class.reader[columnName];

    /// <summary>
    /// Unboxes the column to bool; DBNull, or any other boxed type, throws InvalidCastException.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    protected static bool BOOL([CallerMemberName] string propertyName = "") => (bool) __local_class.reader[propertyName];

    /// <summary>
    /// Written as a conjunction. When the flag is true and the column is DBNull, the left side is
    /// false, so false comes back without touching the indexer. Otherwise the result is the
    /// column's own bool.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    protected static bool BOOL(bool treatNullAsFalse, [CallerMemberName] string propertyName = "") => !(treatNullAsFalse && __local_class.reader.IsDBNull(propertyName)) && (bool) __local_class.reader[propertyName];

    #endregion

    #region DT

    //DT
    /// <summary>
    /// Local
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    protected static DateTime DT([CallerMemberName] string propertyName = "") => (DateTime) __local_class.reader[propertyName];

    #endregion
    
    #region UTC

    //UTC
    /// <summary>
    /// Universal Coordinated Time/0 Time Zone
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    protected static DateTime UTC([CallerMemberName] string propertyName = "") => (DateTime) __local_class.reader[propertyName];

    #endregion

    #region GUID

    //GUID
    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    protected static Guid GUID(string columnName, bool treatNullAsEmpty = false) => treatNullAsEmpty && __local_class.reader.IsDBNull(columnName) ? Guid.Empty : (Guid) __local_class.reader[columnName];

    /// <summary>
    /// Unboxes to Guid; a DBNull column throws InvalidCastException.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    protected static Guid GUID([CallerMemberName] string propertyName = "") => (Guid) __local_class.reader[propertyName];

    /// <summary>
    /// With the flag true, DBNull yields Guid.Empty, which cannot be told apart from a stored
    /// Guid.Empty; _GUID returns null instead.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    protected static Guid GUID(bool treatNullAsEmpty, [CallerMemberName] string propertyName = "") => treatNullAsEmpty && __local_class.reader.IsDBNull(propertyName) ? Guid.Empty : (Guid) __local_class.reader[propertyName];

    #endregion

    #region BINARY

    //BINARY

    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    protected static byte[] BINARY(string columnName, bool treatNullAsEmpty = false) => treatNullAsEmpty && __local_class.reader.IsDBNull(columnName) ? Array.Empty<byte>() : (byte[]) __local_class.reader[columnName];

    /// <summary>
    /// Reference cast to byte[]; a DBNull column throws InvalidCastException.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    protected static byte[] BINARY([CallerMemberName] string propertyName = "") => (byte[]) __local_class.reader[propertyName];

    /// <summary>
    /// With the flag true, DBNull yields `Array.Empty&lt;byte&gt;()`, a shared zero-length array,
    /// so a null column and an empty value look alike.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    protected static byte[] BINARY(bool treatNullAsEmpty, [CallerMemberName] string propertyName = "") => treatNullAsEmpty && __local_class.reader.IsDBNull(propertyName) ? Array.Empty<byte>() : (byte[]) __local_class.reader[propertyName];

    #endregion
    
    #region(2019-11-21)GETVALUE

    #region VAL_N

    /// <summary>
    /// Checks IsDBNull first and throws IsDBNullException carrying the column name. So despite the
    /// nullable return type, a null column surfaces as an exception. Any other value is unboxed
    /// into T?, which requires the boxed type to be exactly T.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    protected static T? VAL_N<T>([CallerMemberName] string propertyName = "") where T : struct =>
        __local_class.reader.IsDBNull(propertyName) ? throw new IsDBNullException(propertyName) : (T?) __local_class.reader[propertyName];

    #endregion

    #region STR_N

    /// <summary>
    /// A DBNull column throws IsDBNullException naming the column, so the caller gets a string or
    /// an exception.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    protected static string STR_N([CallerMemberName] string propertyName = "") =>
        __local_class.reader.IsDBNull(propertyName) ? throw new IsDBNullException(propertyName) : (string) __local_class.reader[propertyName];

    #endregion

    #region NS_N

    /// <summary>
    /// Same body as STR_N.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    protected static string NS_N([CallerMemberName] string propertyName = "") =>
        __local_class.reader.IsDBNull(propertyName) ? throw new IsDBNullException(propertyName) : (string) __local_class.reader[propertyName];

    #endregion

    #region INT_N

    /// <summary>
    /// Two lookups per call, IsDBNull and then the indexer; a non-null value is unboxed into int?.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    protected static int? INT_N([CallerMemberName] string propertyName = "") =>
        __local_class.reader.IsDBNull(propertyName) ? throw new IsDBNullException(propertyName) : (int?) __local_class.reader[propertyName];

    #endregion

    #region BIGINT_N

    /// <summary>
    /// A boxed int throws InvalidCastException here, since unboxing into long? does not widen.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    protected static long? BIGINT_N([CallerMemberName] string propertyName = "") =>
        __local_class.reader.IsDBNull(propertyName) ? throw new IsDBNullException(propertyName) : (long?) __local_class.reader[propertyName];

    #endregion

    #region FP_N

    /// <summary>
    /// Requires a boxed double once the DBNull check passes.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    protected static double? FP_N([CallerMemberName] string propertyName = "") =>
        __local_class.reader.IsDBNull(propertyName) ? throw new IsDBNullException(propertyName) : (double?) __local_class.reader[propertyName];

    #endregion

    #region DEC_N

    /// <summary>
    /// Same null rule as the other _N helpers: DBNull throws, and a decimal value comes back
    /// wrapped.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    protected static decimal? DEC_N([CallerMemberName] string propertyName = "") =>
        __local_class.reader.IsDBNull(propertyName) ? throw new IsDBNullException(propertyName) : (decimal?) __local_class.reader[propertyName]; /*(2002-03-07)*/

    #endregion

    #region BOOL_N

    /// <summary>
    /// A DBNull column throws, so the result holds the stored true or false.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    protected static bool? BOOL_N([CallerMemberName] string propertyName = "") =>
        __local_class.reader.IsDBNull(propertyName) ? throw new IsDBNullException(propertyName) : (bool?) __local_class.reader[propertyName];

    #endregion

    #region DT_N

    /// <summary>
    /// Returns the DateTime as stored, with no time-zone adjustment.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    protected static DateTime? DT_N([CallerMemberName] string propertyName = "") =>
        __local_class.reader.IsDBNull(propertyName) ? throw new IsDBNullException(propertyName) : (DateTime?) __local_class.reader[propertyName];

    #endregion
    #region UTC_N

    /// <summary>
    /// Identical to DT_N; nothing here converts to UTC or checks Kind.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    protected static DateTime? UTC_N([CallerMemberName] string propertyName = "") =>
        __local_class.reader.IsDBNull(propertyName) ? throw new IsDBNullException(propertyName) : (DateTime?) __local_class.reader[propertyName];

    #endregion

    #region GUID_N

    /// <summary>
    /// DBNull throws IsDBNullException; otherwise the value is unboxed into Guid?.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    protected static Guid? GUID_N([CallerMemberName] string propertyName = "") =>
        __local_class.reader.IsDBNull(propertyName) ? throw new IsDBNullException(propertyName) : (Guid?) __local_class.reader[propertyName];

    #endregion

    #region BINARY_N

    /// <summary>
    /// DBNull throws IsDBNullException; otherwise the value is cast to byte[].
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    protected static byte[] BINARY_N([CallerMemberName] string propertyName = "") =>
        __local_class.reader.IsDBNull(propertyName) ? throw new IsDBNullException(propertyName) : (byte[]) __local_class.reader[propertyName];

    #endregion

    #endregion

    #region _VAL

    /// <summary>
    /// DBNull maps to null instead of a default or an exception, so null and zero stay distinct.
    /// For example, in property Score a DBNull column gives null while a stored 0 gives 0.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    protected static T? _VAL<T>([CallerMemberName] string propertyNameN = "") where T : struct =>
        __local_class.reader.IsDBNull(propertyNameN) ? (T?) null : (T?) __local_class.reader[propertyNameN];

    #endregion

    #region _STR

    /// <summary>
    /// DBNull becomes null rather than string.Empty.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    protected static string _STR([CallerMemberName] string propertyNameN = "") =>
        __local_class.reader.IsDBNull(propertyNameN) ? (string) null : (string) __local_class.reader[propertyNameN];

    #endregion

    #region _NS

    /// <summary>
    /// Same body as _STR.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    protected static string _NS([CallerMemberName] string propertyNameN = "") =>
        __local_class.reader.IsDBNull(propertyNameN) ? (string) null : (string) __local_class.reader[propertyNameN];

    #endregion

    #region _INT

    /// <summary>
    /// Null for DBNull; otherwise the boxed value must be exactly int.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    protected static int? _INT([CallerMemberName] string propertyNameN = "") =>
        __local_class.reader.IsDBNull(propertyNameN) ? (int?) null : (int?) __local_class.reader[propertyNameN];

    #endregion

    #region _BIGINT

    /// <summary>
    /// Null for DBNull; otherwise the boxed value must be exactly long.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    protected static long? _BIGINT([CallerMemberName] string propertyNameN = "") =>
        __local_class.reader.IsDBNull(propertyNameN) ? (long?) null : (long?) __local_class.reader[propertyNameN];

    #endregion

    #region _FP

    /// <summary>
    /// Null for DBNull; otherwise the boxed value must be exactly double.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    protected static double? _FP([CallerMemberName] string propertyNameN = "") =>
        __local_class.reader.IsDBNull(propertyNameN) ? (double?) null : (double?) __local_class.reader[propertyNameN];

    #endregion

    #region _DEC

    /// <summary>
    /// Null for DBNull; otherwise the boxed value must be exactly decimal.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    protected static decimal? _DEC([CallerMemberName] string propertyNameN = "") =>
        __local_class.reader.IsDBNull(propertyNameN) ? (decimal?) null : (decimal?) __local_class.reader[propertyNameN]; /*(2002-03-07)*/

    #endregion

    #region _BOOL

    /// <summary>
    /// Three states: null for DBNull, otherwise the stored true or false.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    protected static bool? _BOOL([CallerMemberName] string propertyNameN = "") =>
        __local_class.reader.IsDBNull(propertyNameN) ? (bool?) null : (bool?) __local_class.reader[propertyNameN];

    #endregion

    #region _DT

    /// <summary>
    /// Null for DBNull; otherwise the DateTime as stored.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    protected static DateTime? _DT([CallerMemberName] string propertyNameN = "") =>
        __local_class.reader.IsDBNull(propertyNameN) ? (DateTime?) null : (DateTime?) __local_class.reader[propertyNameN];

    #endregion
    #region _UTC

    /// <summary>
    /// Same body as _DT; no UTC conversion is applied.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    protected static DateTime? _UTC([CallerMemberName] string propertyNameN = "") =>
        __local_class.reader.IsDBNull(propertyNameN) ? (DateTime?) null : (DateTime?) __local_class.reader[propertyNameN];

    #endregion

    #region _GUID

    /// <summary>
    /// Null for DBNull, so a missing value and Guid.Empty stay distinct.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    protected static Guid? _GUID([CallerMemberName] string propertyNameN = "") =>
        __local_class.reader.IsDBNull(propertyNameN) ? (Guid?) null : (Guid?) __local_class.reader[propertyNameN];

    #endregion

    #region _BINARY

    /// <summary>
    /// Null for DBNull, so a missing value and a zero-length array stay distinct.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    protected static byte[] _BINARY([CallerMemberName] string propertyNameN = "") =>
        __local_class.reader.IsDBNull(propertyNameN) ? (byte[]) null : (byte[]) __local_class.reader[propertyNameN];

    #endregion

    #region __N

    /// <summary>
    /// The helpers ending in an underscore take the column name explicitly, for columns whose name
    /// differs from the calling member. Otherwise they follow the same DBNull-to-null rule.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    protected static T? _VAL_<T>(string columnName) where T : struct =>
        __local_class.reader.IsDBNull(columnName) ? (T?) null : (T?) __local_class.reader[columnName];

    /// <summary>
    /// Null for DBNull, else the stored string.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    // ReSharper disable once IdentifierTypo
    [strict_result]
    protected static string _STR_(string columnName) => __local_class.reader.IsDBNull(columnName) ? (string) null : (string) __local_class.reader[columnName];

    /// <summary>
    /// Same body as _STR_.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    protected static string _NS_(string columnName) => __local_class.reader.IsDBNull(columnName) ? (string) null : (string) __local_class.reader[columnName];

    /// <summary>
    /// Null for DBNull; a non-int boxed value throws InvalidCastException.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    protected static int? _INT_(string columnName) => __local_class.reader.IsDBNull(columnName) ? (int?) null : (int?) __local_class.reader[columnName];

    /// <summary>
    /// Null for DBNull; a non-long boxed value throws InvalidCastException.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    protected static long? _BIGINT_(string columnName) =>
        __local_class.reader.IsDBNull(columnName) ? (long?) null : (long?) __local_class.reader[columnName];

    /// <summary>
    /// Null for DBNull; a non-double boxed value throws InvalidCastException.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    protected static double? _FP_(string columnName) => __local_class.reader.IsDBNull(columnName) ? (double?) null : (double?) __local_class.reader[columnName];

    /// <summary>
    /// Null for DBNull; a non-decimal boxed value throws InvalidCastException.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    protected static decimal? _DEC_(string columnName) =>
        __local_class.reader.IsDBNull(columnName) ? (decimal?) null : (decimal?) __local_class.reader[columnName]; /*(2002-03-07)*/

    /// <summary>
    /// Null, true or false, following the column.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    protected static bool? _BOOL_(string columnName) => __local_class.reader.IsDBNull(columnName) ? (bool?) null : (bool?) __local_class.reader[columnName];

    /// <summary>
    /// Null for DBNull, else the DateTime as stored.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    protected static DateTime? _DT_(string columnName) =>
        __local_class.reader.IsDBNull(columnName) ? (DateTime?) null : (DateTime?) __local_class.reader[columnName];
    
    /// <summary>
    /// Same body as _DT_.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    protected static DateTime? _UTC_(string columnName) =>
        __local_class.reader.IsDBNull(columnName) ? (DateTime?) null : (DateTime?) __local_class.reader[columnName];

    /// <summary>
    /// Null for DBNull, else the stored Guid.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    protected static Guid? _GUID_(string columnName) =>
        __local_class.reader.IsDBNull(columnName) ? (Guid?) null : (Guid?) __local_class.reader[columnName];

    /// <summary>
    /// Null for DBNull, else the stored array.
    /// </summary>
    [async_local]
    // ReSharper disable once InconsistentNaming
    [strict_result]
    protected static byte[] _BINARY_(string columnName) =>
        __local_class.reader.IsDBNull(columnName) ? (byte[]) null : (byte[]) __local_class.reader[columnName];

    #endregion
    #endregion
}
