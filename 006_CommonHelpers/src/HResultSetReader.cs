/*
 * Reads typed values out of the result that HDbQuery currently holds; every read ends in
 * HDbQuery.GetFieldValue or GetFieldIndex. Strict methods build on GET and VAL and add
 * empty-string, empty-array or UTC handling. The _N methods ask for a nullable type or turn the
 * null flag on, and the underscore methods call the strict ones and widen the result. The class
 * keeps no fields.
 */
using System;
using System.Linq;

namespace CommonHelpers {
/// <summary>
/// A static utility-base class to the HDbQuery for TYPED reading of a SingleRow, in attached or joined queries. 
/// *   See also: "HResultSetItemBase" class (which itself is derived from our "HPropertyNNBase" class), for more functions.
/// *
/// * Delivers following reader helpers with throw-ups to valid range - Type-Safe Row-Item access:
/// *         GET<T>
/// *         VAL<T> 'value type interpolants (double, int etc.), & nullable
///           
/// *         STR, NS, BINARY 'string type interpolants
///           *
///           * *  The "N" suffix methods are for accessing NULL capable value types, nullable strings, and binary
///           *
/// *         EXISTS, IDX
/// </summary>
[HDbOrmType]
public class HResultSetReader {
    /// <summary>
    /// The strict string and array readers get their data here, and the flag reaches GetFieldValue
    /// unchanged.
    /// </summary>
    [HAsyncStatic][HOptionalResult]
    public static T GET<T>(string fieldName, bool treatNullAsDefaultValue = false)  => HDbQuery.GetFieldValue<T> (fieldName, treatNullAsDefaultValue);
    [HAsyncStatic][HOptionalResult]
    public static T VAL<T>(string fieldName, bool treatNullAsDefaultValue = false) where T:struct { HArgChecking.VerifyTypeIsValueType(typeof(T)); return HDbQuery.GetFieldValue<T>(fieldName, treatNullAsDefaultValue); }

    /// <summary>
    /// IDX passes the same false argument, so both methods see the same index; only a non-negative
    /// index counts as present.
    /// </summary>
    [HAsyncStatic]
    public static bool EXISTS(string fieldName) => HDbQuery.GetFieldIndex(fieldName, false)>=0;
    [HAsyncStatic][HStrictResult]
    public static int IDX(string fieldName) => HDbQuery.GetFieldIndex(fieldName, false);
    
    /// <summary>
    /// Any null that GET returns, including default(string) when the flag asks for a default,
    /// becomes "" here, so STR never returns null.
    /// </summary>
    [HAsyncStatic][HStrictResult]
    public static string STR(string fieldName, bool treatNullAsEmpty = false) => GET<string>(fieldName, treatNullAsEmpty) ?? "";

    /// <summary>
    /// Unlike STR there is no ?? fallback, so a null read reaches NormalizeStrValue as null.
    /// </summary>
    [HAsyncStatic][HStrictResult]
    public static string NS(string fieldName, bool treatNullAsEmpty = false) => HDbQuery.NormalizeStrValue(GET<string>(fieldName, treatNullAsEmpty) ) ;

    [HAsyncStatic][HStrictResult]
    public static int INT(string fieldName, bool treatNullAsZero = false) => VAL<int>(fieldName, treatNullAsZero);

    [HAsyncStatic][HStrictResult]
    public static long BIGINT(string fieldName, bool treatNullAsZero = false) => VAL<System.Int64>(fieldName, treatNullAsZero);

    [HAsyncStatic][HStrictResult]
    public static double FP(string fieldName, bool treatNullAsZero = false) => VAL<System.Double>(fieldName, treatNullAsZero);

    [HAsyncStatic][HStrictResult]
    public static decimal DEC(string fieldName, bool treatNullAsZero = false) => VAL<System.Decimal>(fieldName, treatNullAsZero);

    [HAsyncStatic][HStrictResult]
    public static bool BOOL(string fieldName, bool treatNullAsFalse = false) => VAL<System.Boolean > (fieldName, treatNullAsFalse);

    [HAsyncStatic][HStrictResult]
    public static DateTime DT(string fieldName) => VAL<System.DateTime>(fieldName);
    /// <summary>
    /// ToUniversalTime leaves Utc kind unchanged and treats Unspecified or Local as local time; on
    /// a machine at UTC+2, a stored 12:00 becomes 10:00.
    /// </summary>
    [HAsyncStatic][HStrictResult]
    public static DateTime UTC(string fieldName) => VAL<System.DateTime>(fieldName).ToUniversalTime();

    [HAsyncStatic][HStrictResult]
    public static Guid GUID(string fieldName, bool treatNullAsEmpty = false) => VAL<System.Guid>(fieldName,treatNullAsEmpty);
    /// <summary>
    /// As in STR, the ?? guarantees a non-null result, here a zero-length array.
    /// </summary>
    [HAsyncStatic][HStrictResult]
    public static byte[] BINARY(string fieldName, bool treatNullAsEmpty = false) => GET<byte[]>(fieldName, treatNullAsEmpty) ?? new byte[0];
    

    //-- Nullable src-extractions
    [HAsyncStatic][HOptionalResult]
    public static T? VAL_N<T>(string fieldName) where T : struct => HDbQuery.GetFieldValue<T?>(fieldName, false);

    /// <summary>
    /// Passing true asks GetFieldValue for the default on a null, which for string is null, and
    /// nothing replaces it.
    /// </summary>
    [HAsyncStatic][HOptionalResult]
    public static string? STR_N(string fieldName) => GET<string> (fieldName,true);

    /// <summary>
    /// The pattern match passes only non-null strings to NormalizeStrValue; a null returns null
    /// without being normalized.
    /// </summary>
    [HAsyncStatic][HOptionalResult]
    public static string? NS_N(string fieldName) => GET<string>(fieldName, true) is string src ? HDbQuery.NormalizeStrValue(src) : null;

    /// <summary>
    /// INT_N down to GUID_N use VAL_N&lt;T&gt;, which reads the column as T? with the flag off and,
    /// unlike VAL, does not call VerifyTypeIsValueType.
    /// </summary>
    [HAsyncStatic]
    public static int? INT_N(string fieldName) => VAL_N<int>(fieldName);

    [HAsyncStatic]
    public static Int64? BIGINT_N(string fieldName) => VAL_N<Int64>(fieldName);

    [HAsyncStatic]
    public static Double? FP_N(string fieldName) => VAL_N<Double>(fieldName);

    [HAsyncStatic]
    public static Decimal? DEC_N(string fieldName) => VAL_N<Decimal>(fieldName);

    [HAsyncStatic]
    public static bool? BOOL_N(string fieldName) => VAL_N<bool>(fieldName);

    [HAsyncStatic]
    public static DateTime? DT_N(string fieldName) => VAL_N<DateTime>(fieldName);

    /// <summary>
    /// Only a present value is converted to UTC; null stays null.
    /// </summary>
    [HAsyncStatic]
    public static DateTime? UTC_N(string fieldName) => VAL_N<DateTime>(fieldName) is DateTime src ? src.ToUniversalTime() : null;

    [HAsyncStatic]
    public static Guid? GUID_N(string fieldName) => VAL_N<Guid>(fieldName);

    [HAsyncStatic][HOptionalResult]
    public static byte[]? BINARY_N(string fieldName) => GET<byte[]> (fieldName, true);

    //-- Range verified versions: if database NULL, throw
    [HAsyncStatic][HStrictResult]
    public static T? _VAL<T>(string fieldName) where T : struct => VAL<T>(fieldName);

    /// <summary>
    /// The underscore forms add nothing to the strict call, so _STR, _BINARY and the value-type
    /// forms never return null.
    /// </summary>
    [HAsyncStatic][HStrictResult]
    public static string? _STR(string fieldName) => STR (fieldName);
    
    [HAsyncStatic][HStrictResult]
    public static string? _NS(string fieldName) => NS (fieldName);
    
    [HAsyncStatic][HStrictResult]
    public static int? _INT(string fieldName) => INT(fieldName);

    [HAsyncStatic][HStrictResult]
    public static Int64? _BIGINT(string fieldName) => BIGINT(fieldName);

    [HAsyncStatic][HStrictResult]
    public static Double? _FP(string fieldName) => FP(fieldName);

    [HAsyncStatic][HStrictResult]
    public static Decimal? _DEC(string fieldName) => DEC(fieldName);

    [HAsyncStatic][HStrictResult]
    public static bool? _BOOL(string fieldName) => BOOL(fieldName);

    [HAsyncStatic][HStrictResult]
    public static DateTime? _DT(string fieldName) => DT(fieldName);
    [HAsyncStatic][HStrictResult]
    public static DateTime? _UTC(string fieldName) => UTC(fieldName);

    [HAsyncStatic][HStrictResult]
    public static Guid? _GUID(string fieldName) => GUID(fieldName);

    [HAsyncStatic][HStrictResult]
    public static byte[]? _BINARY(string fieldName) => BINARY(fieldName);
}

}
