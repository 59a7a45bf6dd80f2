/*
 * Reads each SqlParameter's Value into a typed C# value by handing it to a conversion helper. The
 * generic and string readers call DHQ.TypeHelper, and the fixed-type readers call RDR. There are
 * three groups, and they differ only in how nulls are handled: the first takes an optional
 * treatNull flag, the second has no flag and returns nullable or reference types, and the third
 * calls the not-null helpers. No state is kept between calls, so the readers can be used in any
 * order.
 */
using System;
using DHQ = DataHelpers.QUERY;
using System.Data.SqlClient;
using DataHelpers.SQL;
using DataHelpers.UTILITY;
using bratalio;

namespace DataHelpers.SQL
{
/// <summary>
/// Holds only static one-line forwards and no fields, so every null-handling and conversion rule
/// lives in the helpers these methods call.
/// </summary>
[h_db_orm_type]
public class HSPOutputReader
{
    #region value-output (treatNullAsXXX=true/false default)
    /// <summary>
    /// Generic reader for any T. treatNullAsDefaultValue goes unchanged to GetTypedValue, which
    /// decides how a missing value is turned into T.
    /// </summary>
    [async_local]
    [strict_result]
    [opt_result]
    public static T GET<T>(SqlParameter parameter, bool treatNullAsDefaultValue = false)
    {
        return DHQ.TypeHelper.GetTypedValue<T>(parameter.Value, treatNullAsDefaultValue);
    }

    /// <summary>
    /// Same shape as GET, but the struct constraint limits it to value types and it goes through
    /// GetValueTypedValue. VAL&lt;int&gt;(p) compiles, while VAL&lt;string&gt;(p) does not.
    /// </summary>
    [async_local]
    [strict_result]
    [opt_result]
    public static T VAL<T>(SqlParameter parameter, bool treatNullAsDefaultValue = false)
        where T : struct
    {
        return DHQ.TypeHelper.GetValueTypedValue<T>(parameter.Value, treatNullAsDefaultValue);
    }

    /// <summary>
    /// Reads a string through GetRefTypedValue and forwards treatNullAsEmpty as that helper's
    /// second argument.
    /// </summary>
    [async_local]
    [strict_result]
    [opt_result]
    public static string STR(SqlParameter parameter, bool treatNullAsEmpty = false)
    {
        return DHQ.TypeHelper.GetRefTypedValue<string>(parameter.Value, treatNullAsEmpty);
    }

    /// <summary>
    /// Makes the same call with the same arguments as STR, so both return the same result for the
    /// same parameter.
    /// </summary>
    [async_local]
    [strict_result]
    [opt_result]
    public static string NS(SqlParameter parameter, bool treatNullAsEmpty = false)
    {
        return DHQ.TypeHelper.GetRefTypedValue<string>(parameter.Value, treatNullAsEmpty);
    }

    /// <summary>
    /// From here to BINARY the readers also pass parameter.ParameterName to RDR, together with the
    /// value and the flag. The TypeHelper-based readers above pass only the value and the flag.
    /// </summary>
    [async_local]
    [strict_result]
    public static int INT(SqlParameter parameter, bool treatNullAsZero = false)
    {
        return RDR.INT(parameter.Value, parameter.ParameterName, treatNullAsZero);
    }

    [async_local]
    [strict_result]
    public static long BIGINT(SqlParameter parameter, bool treatNullAsZero = false)
    {
        return RDR.BIGINT(parameter.Value, parameter.ParameterName, treatNullAsZero);
    }

    [async_local]
    [strict_result]
    public static double FP(SqlParameter parameter, bool treatNullAsZero = false)
    {
        return RDR.FP(parameter.Value, parameter.ParameterName, treatNullAsZero);
    }

    [async_local]
    [strict_result]
    public static decimal DEC(SqlParameter parameter, bool treatNullAsZero = false)
    {
        return RDR.DEC(parameter.Value, parameter.ParameterName, treatNullAsZero);
    }

    [async_local]
    [strict_result]
    public static bool BOOL(SqlParameter parameter, bool treatNullAsFalse = false)
    {
        return RDR.BOOL(parameter.Value, parameter.ParameterName, treatNullAsFalse);
    }

    /// <summary>
    /// DT and UTC take no null flag. Only the value and the parameter name reach RDR, so null
    /// handling is whatever RDR.DT and RDR.UTC apply.
    /// </summary>
    [async_local]
    [strict_result]
    public static DateTime DT(SqlParameter parameter)
    {
        return RDR.DT(parameter.Value, parameter.ParameterName);
    }

    [async_local]
    [strict_result]
    public static DateTime UTC(SqlParameter parameter)
    {
        return RDR.UTC(parameter.Value, parameter.ParameterName);
    }

    [async_local]
    [strict_result]
    public static Guid GUID(SqlParameter parameter, bool treatNullAsEmpty = false)
    {
        return RDR.GUID(parameter.Value, parameter.ParameterName, treatNullAsEmpty);
    }

    [async_local]
    [strict_result]
    public static byte[] BINARY(SqlParameter parameter, bool treatNullAsEmpty = false)
    {
        return RDR.BINARY(parameter.Value, parameter.ParameterName, treatNullAsEmpty);
    }
    #endregion
    #region value-output (treatNullAsXXX=false)
    /// <summary>
    /// Second group: no flag parameter, and every return type allows null (T?, int?, DateTime?,
    /// string, byte[]). What a missing value becomes is left to the one-argument helpers.
    /// </summary>
    [async_local]
    public static T? VAL_N<T>(SqlParameter parameter)
        where T : struct
    {
        return DHQ.TypeHelper.GetNullableTypedValue<T>(parameter.Value);
    }

    /// <summary>
    /// Calls GetRefTypedValue with the value only, leaving out the treatNullAsEmpty argument that
    /// STR forwards. NS_N below makes the identical call.
    /// </summary>
    [async_local]
    public static string STR_N(SqlParameter parameter)
    {
        return DHQ.TypeHelper.GetRefTypedValue<string>(parameter.Value);
    }

    [async_local]
    public static string NS_N(SqlParameter parameter)
    {
        return DHQ.TypeHelper.GetRefTypedValue<string>(parameter.Value);
    }

    /// <summary>
    /// The RDR *_N readers in this group receive only the value and never the parameter name.
    /// </summary>
    [async_local]
    public static int? INT_N(SqlParameter parameter)
    {
        return RDR.INT_N(parameter.Value);
    }

    [async_local]
    public static long? BIGINT_N(SqlParameter parameter)
    {
        return RDR.BIGINT_N(parameter.Value);
    }

    [async_local]
    public static double? FP_N(SqlParameter parameter)
    {
        return RDR.FP_N(parameter.Value);
    }

    [async_local]
    public static decimal? DEC_N(SqlParameter parameter)
    {
        return RDR.DEC_N(parameter.Value);
    }

    [async_local]
    public static bool? BOOL_N(SqlParameter parameter)
    {
        return RDR.BOOL_N(parameter.Value);
    }

    [async_local]
    public static DateTime? DT_N(SqlParameter parameter)
    {
        return RDR.DT_N(parameter.Value);
    }

    [async_local]
    public static DateTime? UTC_N(SqlParameter parameter)
    {
        return RDR.UTC_N(parameter.Value);
    }

    [async_local]
    public static Guid? GUID_N(SqlParameter parameter)
    {
        return RDR.GUID_N(parameter.Value);
    }

    [async_local]
    public static byte[] BINARY_N(SqlParameter parameter)
    {
        return RDR.BINARY_N(parameter.Value);
    }
    #endregion
    #region value-output (strict_result) - (notnull=true)
    /// <summary>
    /// Third group: each reader calls a not-null helper (GetNotNull... on TypeHelper or RDR.*_NN).
    /// The fixed-type ones again pass parameter.ParameterName.
    /// </summary>
    [async_local]
    [strict_result]
    public static T? _VAL<T>(SqlParameter parameter)
        where T : struct
    {
        return DHQ.TypeHelper.GetNotNullNullableTypedValue<T>(parameter.Value);
    }

    [async_local]
    [strict_result]
    public static string _STR(SqlParameter parameter)
    {
        return DHQ.TypeHelper.GetNotNullReferenceTypedValue<string>(parameter.Value);
    }

    [async_local]
    [strict_result]
    public static string _NS(SqlParameter parameter)
    {
        return DHQ.TypeHelper.GetNotNullReferenceTypedValue<string>(parameter.Value);
    }

    /// <summary>
    /// Declared to return int? while calling RDR.INT_NN. The same pairing of a nullable return type
    /// with an _NN reader holds for every fixed-type reader in this group except _BINARY, which
    /// returns byte[].
    /// </summary>
    [async_local]
    [strict_result]
    public static int? _INT(SqlParameter parameter)
    {
        return RDR.INT_NN(parameter.Value, parameter.ParameterName);
    }

    [async_local]
    [strict_result]
    public static long? _BIGINT(SqlParameter parameter)
    {
        return RDR.BIGINT_NN(parameter.Value, parameter.ParameterName);
    }

    [async_local]
    [strict_result]
    public static double? _FP(SqlParameter parameter)
    {
        return RDR.FP_NN(parameter.Value, parameter.ParameterName);
    }

    [async_local]
    [strict_result]
    public static decimal? _DEC(SqlParameter parameter)
    {
        return RDR.DEC_NN(parameter.Value, parameter.ParameterName);
    }

    [async_local]
    [strict_result]
    public static bool? _BOOL(SqlParameter parameter)
    {
        return RDR.BOOL_NN(parameter.Value, parameter.ParameterName);
    }

    [async_local]
    [strict_result]
    public static DateTime? _DT(SqlParameter parameter)
    {
        return RDR.DT_NN(parameter.Value, parameter.ParameterName);
    }

    [async_local]
    [strict_result]
    public static DateTime? _UTC(SqlParameter parameter)
    {
        return RDR.UTC_NN(parameter.Value, parameter.ParameterName);
    }

    [async_local]
    [strict_result]
    public static Guid? _GUID(SqlParameter parameter)
    {
        return RDR.GUID_NN(parameter.Value, parameter.ParameterName);
    }

    [async_local]
    [strict_result]
    public static byte[] _BINARY(SqlParameter parameter)
    {
        return RDR.BINARY_NN(parameter.Value, parameter.ParameterName);
    }
    #endregion
}
}
