/*
 * Gives ORM row classes protected static getters that read a column from the result HDbQuery
 * currently holds, each handing the request on to HResultSetReader. A derived property usually
 * calls a getter with no arguments, so [CallerMemberName] supplies the property's own name, which
 * PropertyName or PropertyNameN maps through HPropertyNN before the lookup. Each type comes in
 * strict, nullable (_N suffix) and underscore-prefixed forms; the underscore forms return a
 * nullable type but still use the strict reader. No state is held here.
 */
using System;
using System.Runtime.CompilerServices;

namespace CommonHelpers {
[HDbOrmType]
public abstract class HResultSetItemBase:HPropertyNNBase {
    /// <summary>
    /// Every [CallerMemberName] overload routes its name through here, so a getter written as int
    /// Age =&gt; INT(); looks up the column that HPropertyNN.NameAuto returns for "Age", which need
    /// not be "Age" itself.
    /// </summary>
    private static string PropertyName(string? propertyName) => HPropertyNN.NameAuto(propertyName);
    /// <summary>
    /// Only the leading-underscore getters (_VAL through _BINARY) use this variant, so those
    /// properties map their names through NameAutoN instead of NameAuto.
    /// </summary>
    private static string PropertyNameN(string? propertyNameN) => HPropertyNN.NameAutoN(propertyNameN);

    /// <summary>
    /// has_data and no_data read HDbQuery's flags directly, so a property can test whether the
    /// query returned anything before calling a strict getter.
    /// </summary>
    [HAsyncStatic]
    protected static bool has_data => HDbQuery.HasData;
    [HAsyncStatic]
    protected static bool no_data => HDbQuery.NoData;

    /// <summary>
    /// In this explicit-column form, columnName reaches HResultSetReader without any mapping, and
    /// treatNullAsDefaultValue is passed on as is.
    /// </summary>
    [HAsyncStatic][HStrictResult][HOptionalResult]
    protected static T GET<T>(string columnName, bool treatNullAsDefaultValue = false) => HResultSetReader.GET<T>(columnName, treatNullAsDefaultValue);
    /// <summary>
    /// C# prefers the overload that needs no default arguments, so a call with a single string,
    /// such as GET&lt;int&gt;("Qty"), binds here rather than to the columnName form and maps "Qty"
    /// through PropertyName. GET&lt;int&gt;("Qty", false) matches only the columnName form and
    /// reaches the column unmapped.
    /// </summary>
    [HAsyncStatic][HStrictResult]
    protected static T GET<T>([CallerMemberName] string? propertyName=default) => HResultSetReader.GET<T>(PropertyName(propertyName));
    /// <summary>
    /// The flag comes first so the caller-member name can still default, and GET&lt;int&gt;(true)
    /// cannot match the string overloads because bool does not convert to string.
    /// </summary>
    [HAsyncStatic][HStrictResult][HOptionalResult]
    protected static T GET<T>(bool treatNullAsDefaultValue, [CallerMemberName] string? propertyName = default) => HResultSetReader.GET<T>(PropertyName(propertyName), treatNullAsDefaultValue);

    /// <summary>
    /// VAL has the same three shapes as GET but adds the struct constraint, and
    /// HResultSetReader.VAL also checks at run time that T is a value type before reading.
    /// </summary>
    [HAsyncStatic][HStrictResult][HOptionalResult]
    protected static T VAL<T>(string columnName, bool treatNullAsDefaultValue = false) where T : struct => HResultSetReader.VAL<T>(columnName, treatNullAsDefaultValue);
    [HAsyncStatic][HStrictResult]
    protected static T VAL<T>([CallerMemberName] string? propertyName=default) where T : struct => HResultSetReader.VAL<T>(PropertyName(propertyName));
    [HAsyncStatic][HStrictResult][HOptionalResult]
    protected static T VAL<T>(bool treatNullAsDefaultValue, [CallerMemberName] string? propertyName = default) where T : struct => HResultSetReader.VAL<T>(PropertyName(propertyName), treatNullAsDefaultValue);

    /// <summary>
    /// Returns true only when HDbQuery.GetFieldIndex gives a non-negative index for the mapped
    /// name. There is no explicit-column overload, so a string argument is still mapped.
    /// </summary>
    [HAsyncStatic]
    protected static bool EXISTS([CallerMemberName] string? propertyName=default) => HResultSetReader.EXISTS(PropertyName(propertyName));

    /// <summary>
    /// Gives GetFieldIndex's raw result for the mapped name; EXISTS counts a negative value as
    /// absent.
    /// </summary>
    [HAsyncStatic][HStrictResult]
    protected static int IDX([CallerMemberName] string? propertyName = default) => HResultSetReader.IDX(PropertyName(propertyName));

    /// <summary>
    /// From STR down to BINARY each type repeats GET's three shapes, and the single-string binding
    /// applies too: STR("Name") maps "Name" through PropertyName. HResultSetReader.STR turns a null
    /// read into an empty string.
    /// </summary>
    [HAsyncStatic][HStrictResult]
    protected static string STR(string columnName, bool treatNullAsEmpty = false) => HResultSetReader.STR(columnName, treatNullAsEmpty);
    [HAsyncStatic][HStrictResult]
    protected static string STR([CallerMemberName] string? propertyName=default) => HResultSetReader.STR(PropertyName(propertyName));
    [HAsyncStatic][HStrictResult]
    protected static string STR(bool treatNullAsEmpty, [CallerMemberName] string? propertyName = default) => HResultSetReader.STR(PropertyName(propertyName), treatNullAsEmpty);

    /// <summary>
    /// NS passes the raw string read, which may be null, to HDbQuery.NormalizeStrValue, which
    /// decides the final value.
    /// </summary>
    [HAsyncStatic][HStrictResult]
    protected static string NS(string columnName, bool treatNullAsEmpty = false) => HResultSetReader.NS(columnName, treatNullAsEmpty);
    [HAsyncStatic][HStrictResult]
    protected static string NS([CallerMemberName] string? propertyName=default) => HResultSetReader.NS(PropertyName(propertyName));
    [HAsyncStatic][HStrictResult]
    protected static string NS(bool treatNullAsEmpty, [CallerMemberName] string? propertyName = default) => HResultSetReader.NS(PropertyName(propertyName), treatNullAsEmpty);

    /// <summary>
    /// INT, BIGINT, FP, DEC, BOOL and GUID all go through HResultSetReader.VAL&lt;T&gt;, passing
    /// the flag as treatNullAsDefaultValue. default(T) for these types is 0, 0L, 0.0, 0m, false and
    /// Guid.Empty, which is what the flag names describe.
    /// </summary>
    [HAsyncStatic][HStrictResult]
    protected static int INT(string columnName, bool treatNullAsZero = false) => HResultSetReader.INT(columnName, treatNullAsZero);
    [HAsyncStatic][HStrictResult]
    protected static int INT([CallerMemberName] string? propertyName=default) => HResultSetReader.INT(PropertyName(propertyName));
    [HAsyncStatic][HStrictResult]
    protected static int INT(bool treatNullAsZero, [CallerMemberName] string? propertyName = default) => HResultSetReader.INT(PropertyName(propertyName), treatNullAsZero);

    [HAsyncStatic][HStrictResult]
    protected static long BIGINT(string columnName, bool treatNullAsZero = false) => HResultSetReader.BIGINT(columnName, treatNullAsZero);
    [HAsyncStatic][HStrictResult]
    protected static long BIGINT([CallerMemberName] string? propertyName=default) => HResultSetReader.BIGINT(PropertyName(propertyName));
    [HAsyncStatic][HStrictResult]
    protected static long BIGINT(bool treatNullAsZero, [CallerMemberName] string? propertyName = default) => HResultSetReader.BIGINT(PropertyName(propertyName), treatNullAsZero);

    [HAsyncStatic][HStrictResult]
    protected static double FP(string columnName, bool treatNullAsZero = false) => HResultSetReader.FP(columnName, treatNullAsZero);
    [HAsyncStatic][HStrictResult]
    protected static double FP([CallerMemberName] string? propertyName=default) => HResultSetReader.FP(PropertyName(propertyName));
    [HAsyncStatic][HStrictResult]
    protected static double FP(bool treatNullAsZero, [CallerMemberName] string? propertyName = default) => HResultSetReader.FP(PropertyName(propertyName), treatNullAsZero);

    [HAsyncStatic][HStrictResult]
    protected static decimal DEC(string columnName, bool treatNullAsZero = false) => HResultSetReader.DEC(columnName, treatNullAsZero);
    [HAsyncStatic][HStrictResult]
    protected static decimal DEC([CallerMemberName] string? propertyName=default) => HResultSetReader.DEC(PropertyName(propertyName));
    [HAsyncStatic][HStrictResult]
    protected static decimal DEC(bool treatNullAsZero, [CallerMemberName] string? propertyName = default) => HResultSetReader.DEC(PropertyName(propertyName), treatNullAsZero);

    [HAsyncStatic][HStrictResult]
    protected static bool BOOL(string columnName, bool treatNullAsFalse = false) => HResultSetReader.BOOL(columnName, treatNullAsFalse);
    [HAsyncStatic][HStrictResult]
    protected static bool BOOL([CallerMemberName] string? propertyName=default) => HResultSetReader.BOOL(PropertyName(propertyName));
    [HAsyncStatic][HStrictResult]
    protected static bool BOOL(bool treatNullAsFalse, [CallerMemberName] string? propertyName = default) => HResultSetReader.BOOL(PropertyName(propertyName), treatNullAsFalse);

    /// <summary>
    /// DT and UTC offer only the caller-member form and have no null flag, so they always read with
    /// treatNullAsDefaultValue false.
    /// </summary>
    [HAsyncStatic][HStrictResult]
    protected static DateTime DT([CallerMemberName] string? propertyName=default) => HResultSetReader.DT(PropertyName(propertyName));

    /// <summary>
    /// HResultSetReader.UTC applies DateTime.ToUniversalTime, so a stored value of Unspecified kind
    /// is taken as local time.
    /// </summary>
    [HAsyncStatic][HStrictResult]
    protected static DateTime UTC([CallerMemberName] string? propertyName=default) => HResultSetReader.UTC(PropertyName(propertyName));

    [HAsyncStatic][HStrictResult]
    protected static Guid GUID(string columnName, bool treatNullAsEmpty = false) => HResultSetReader.GUID(columnName, treatNullAsEmpty);
    [HAsyncStatic][HStrictResult]
    protected static Guid GUID([CallerMemberName] string? propertyName=default) => HResultSetReader.GUID(PropertyName(propertyName));
    [HAsyncStatic][HStrictResult]
    protected static Guid GUID(bool treatNullAsEmpty, [CallerMemberName] string? propertyName = default) => HResultSetReader.GUID(PropertyName(propertyName), treatNullAsEmpty);

    /// <summary>
    /// HResultSetReader.BINARY returns an empty byte array in place of a null read, never null.
    /// </summary>
    [HAsyncStatic][HStrictResult]
    protected static byte[] BINARY(string columnName, bool treatNullAsEmpty = false) => HResultSetReader.BINARY(columnName, treatNullAsEmpty);
    [HAsyncStatic][HStrictResult]
    protected static byte[] BINARY([CallerMemberName] string? propertyName=default) => HResultSetReader.BINARY(PropertyName(propertyName));
    [HAsyncStatic][HStrictResult]
    protected static byte[] BINARY(bool treatNullAsEmpty, [CallerMemberName] string? propertyName = default) => HResultSetReader.BINARY(PropertyName(propertyName), treatNullAsEmpty);



    /// <summary>
    /// The _N group has only caller-member forms and returns nullable types from HResultSetReader's
    /// *_N methods; a string argument is still mapped.
    /// </summary>
    [HAsyncStatic]
    protected static T? VAL_N<T>([CallerMemberName] string? propertyName=default  ) where T : struct  => HResultSetReader.VAL_N<T>(PropertyName(propertyName));

    /// <summary>
    /// STR_N and NS_N read with the null flag on and add no ?? fallback, so a null read stays null
    /// instead of becoming "" as it does in STR.
    /// </summary>
    [HAsyncStatic][HOptionalResult]
    protected static string? STR_N([CallerMemberName] string? propertyName=default  ) => HResultSetReader.STR_N(PropertyName(propertyName));

    [HAsyncStatic][HOptionalResult]
    protected static string? NS_N([CallerMemberName] string? propertyName=default  ) => HResultSetReader.NS_N(PropertyName(propertyName));

    [HAsyncStatic]
    protected static int? INT_N([CallerMemberName] string? propertyName=default  ) => HResultSetReader.INT_N(PropertyName(propertyName));

    [HAsyncStatic]
    protected static long? BIGINT_N([CallerMemberName] string? propertyName=default  ) => HResultSetReader.BIGINT_N(PropertyName(propertyName));

    [HAsyncStatic]
    protected static double? FP_N([CallerMemberName] string? propertyName=default  ) => HResultSetReader.FP_N(PropertyName(propertyName));

    [HAsyncStatic]
    protected static decimal? DEC_N([CallerMemberName] string? propertyName=default  ) => HResultSetReader.DEC_N(PropertyName(propertyName));

    [HAsyncStatic]
    protected static bool? BOOL_N([CallerMemberName] string? propertyName=default  ) => HResultSetReader.BOOL_N(PropertyName(propertyName));

    /// <summary>
    /// DT_N keeps the stored kind, while UTC_N converts a value to universal time only when it is
    /// non-null.
    /// </summary>
    [HAsyncStatic]
    protected static DateTime? DT_N([CallerMemberName] string? propertyName=default  ) => HResultSetReader.DT_N(PropertyName(propertyName));

    [HAsyncStatic]
    protected static DateTime? UTC_N([CallerMemberName] string? propertyName=default  ) => HResultSetReader.UTC_N(PropertyName(propertyName));

    [HAsyncStatic]
    protected static Guid? GUID_N([CallerMemberName] string? propertyName=default  ) => HResultSetReader.GUID_N(PropertyName(propertyName));

    [HAsyncStatic][HOptionalResult]
    protected static byte[]? BINARY_N([CallerMemberName] string? propertyName=default) => HResultSetReader.BINARY_N(PropertyName(propertyName));


    /// <summary>
    /// This leading-underscore group maps names through PropertyNameN but calls the strict readers
    /// with the flag off. The nullable return type only widens their result, so for value types it
    /// is never null.
    /// </summary>
    [HAsyncStatic][HStrictResult]
    protected static T? _VAL<T>([CallerMemberName] string? propertyNameN=default) where T : struct => HResultSetReader.VAL<T>(PropertyNameN(propertyNameN));

    /// <summary>
    /// _STR cannot return null, because HResultSetReader.STR replaces null with an empty string;
    /// _BINARY likewise gets an empty array.
    /// </summary>
    [HAsyncStatic][HStrictResult]
    protected static string? _STR([CallerMemberName] string? propertyNameN=default) => HResultSetReader.STR(PropertyNameN(propertyNameN));

    [HAsyncStatic][HStrictResult]
    protected static string? _NS([CallerMemberName] string? propertyNameN=default) => HResultSetReader.NS(PropertyNameN(propertyNameN));

    [HAsyncStatic][HStrictResult]
    protected static int? _INT([CallerMemberName] string? propertyNameN=default) => HResultSetReader.INT(PropertyNameN(propertyNameN));

    [HAsyncStatic][HStrictResult]
    protected static long? _BIGINT([CallerMemberName] string? propertyNameN=default) => HResultSetReader.BIGINT(PropertyNameN(propertyNameN));

    [HAsyncStatic][HStrictResult]
    protected static double? _FP([CallerMemberName] string? propertyNameN=default) => HResultSetReader.FP(PropertyNameN(propertyNameN));

    [HAsyncStatic][HStrictResult]
    protected static decimal? _DEC([CallerMemberName] string? propertyNameN=default) => HResultSetReader.DEC(PropertyNameN(propertyNameN));

    [HAsyncStatic][HStrictResult]
    protected static bool? _BOOL([CallerMemberName] string? propertyNameN=default) => HResultSetReader.BOOL(PropertyNameN(propertyNameN));

    [HAsyncStatic][HStrictResult]
    protected static DateTime? _DT([CallerMemberName] string? propertyNameN=default) => HResultSetReader.DT(PropertyNameN(propertyNameN));

    [HAsyncStatic][HStrictResult]
    protected static DateTime? _UTC([CallerMemberName] string? propertyNameN=default) => HResultSetReader.UTC(PropertyNameN(propertyNameN));

    [HAsyncStatic][HStrictResult]
    protected static Guid? _GUID([CallerMemberName] string? propertyNameN=default) => HResultSetReader.GUID(PropertyNameN(propertyNameN));

    [HAsyncStatic][HStrictResult]
    protected static byte[]? _BINARY([CallerMemberName] string? propertyNameN=default) => HResultSetReader.BINARY(PropertyNameN(propertyNameN));



    /// <summary>
    /// This trailing-underscore group takes explicit column names with no mapping at all and calls
    /// the strict readers with the null flag off.
    /// </summary>
    [HAsyncStatic][HStrictResult]
    protected static T? _VAL_<T>(string columnName) where T : struct => HResultSetReader.VAL<T>(columnName);

    [HAsyncStatic][HStrictResult]
    protected static string? _STR_(string columnName) => HResultSetReader.STR(columnName);

    [HAsyncStatic][HStrictResult]
    protected static string? _NS_(string columnName) => HResultSetReader.NS(columnName);

    [HAsyncStatic][HStrictResult]
    protected static int? _INT_(string columnName) =>  HResultSetReader.INT(columnName);

    [HAsyncStatic][HStrictResult]
    protected static long? _BIGINT_(string columnName) => HResultSetReader.BIGINT(columnName);

    [HAsyncStatic][HStrictResult]
    protected static double? _FP_(string columnName) => HResultSetReader.FP(columnName);

    [HAsyncStatic][HStrictResult]
    protected static decimal? _DEC_(string columnName) => HResultSetReader.DEC(columnName);

    [HAsyncStatic][HStrictResult]
    protected static bool? _BOOL_(string columnName) => HResultSetReader.BOOL(columnName);

    [HAsyncStatic][HStrictResult]
    protected static DateTime? _DT_(string columnName) => HResultSetReader.DT(columnName);

    [HAsyncStatic][HStrictResult]
    protected static DateTime? _UTC_(string columnName) => HResultSetReader.UTC(columnName);

    [HAsyncStatic][HStrictResult]
    protected static Guid? _GUID_(string columnName) => HResultSetReader.GUID(columnName);

    [HAsyncStatic][HStrictResult]
    protected static byte[]? _BINARY_(string columnName) => HResultSetReader.BINARY(columnName);
}

}
