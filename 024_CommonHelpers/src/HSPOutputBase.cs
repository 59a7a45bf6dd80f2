/*
 * Reads stored-procedure output parameters as typed values with the same null rules as the
 * result-set getters, taking the value from SqlParameter.Value instead of a record column. A null
 * parameter object is treated like a parameter holding DBNull. Plain getters throw on null unless
 * their flag asks for a default. With no column presence to check, the _N getters simply return
 * null, and the underscore getters delegate to them.
 */
using System;
using System.Data.SqlClient;

namespace CommonHelpers
{

	[HDbOrmType]
	public abstract class HSPOutputBase : HPropertyNNBase
	{
		/// <summary>
		/// Unboxes with the same exact-type rule as the result-set GET: an output holding a boxed
		/// int read as long throws InvalidCastException, and a null value throws only for
		/// non-nullable structs without the flag.
		/// </summary>
		[HAsyncStatic, HStrictResult, HOptionalResult]
		protected static T GET<T>(SqlParameter parameter, bool treatNullAsDefaultValue = false)
		{
			object value = parameter?.Value;
			if (value == null || value == DBNull.Value)
			{
				if (treatNullAsDefaultValue || default(T) == null)
					return default;
				throw new InvalidCastException("Output parameter '" + parameter?.ParameterName + "' holds a null value.");
			}
			return (T)value;
		}

		[HAsyncStatic, HStrictResult, HOptionalResult]
		protected static T VAL<T>(SqlParameter parameter, bool treatNullAsDefaultValue = false) where T : struct
		=> GET<T>(parameter, treatNullAsDefaultValue);

		/* property getters */

		[HAsyncStatic, HStrictResult]
		protected static string STR(SqlParameter parameter, bool treatNullAsEmpty = false)
		{
			// Unlike the result-set STR, a non-null value is converted with ToString rather than
			// cast, so an int output of 42 returns "42" instead of throwing.
			object value = parameter?.Value;
			return value == null || value == DBNull.Value
				? (treatNullAsEmpty ? "" : null)
				: value.ToString();
		}

		[HAsyncStatic, HStrictResult]
		protected static string NS(SqlParameter parameter, bool treatNullAsEmpty = false)
		=> STR(parameter, treatNullAsEmpty);

		[HAsyncStatic, HStrictResult]
		protected static int INT(SqlParameter parameter, bool treatNullAsZero = false)
		=> VAL<int>(parameter, treatNullAsZero);

		[HAsyncStatic, HStrictResult]
		protected static long BIGINT(SqlParameter parameter, bool treatNullAsZero = false)
		=> VAL<long>(parameter, treatNullAsZero);

		[HAsyncStatic, HStrictResult]
		protected static double FP(SqlParameter parameter, bool treatNullAsZero = false)
		=> VAL<double>(parameter, treatNullAsZero);

		[HAsyncStatic, HStrictResult]
		protected static decimal DEC(SqlParameter parameter, bool treatNullAsZero = false)
		=> VAL<decimal>(parameter, treatNullAsZero);

		[HAsyncStatic, HStrictResult]
		protected static bool BOOL(SqlParameter parameter, bool treatNullAsFalse = false)
		=> VAL<bool>(parameter, treatNullAsFalse);

		[HAsyncStatic, HStrictResult]
		protected static DateTime DT(SqlParameter parameter)
		=> VAL<DateTime>(parameter);

		/// <summary>
		/// No null flag: a null output throws through DT, and ToUniversalTime treats an Unspecified
		/// Kind as local time.
		/// </summary>
		[HAsyncStatic, HStrictResult]
		protected static DateTime UTC(SqlParameter parameter)
		=> DT(parameter).ToUniversalTime();

		[HAsyncStatic, HStrictResult]
		protected static Guid GUID(SqlParameter parameter, bool treatNullAsEmpty = false)
		=> VAL<Guid>(parameter, treatNullAsEmpty);

		/// <summary>
		/// GET&lt;byte[]&gt; already yields null for a null output; the flag only swaps it for a
		/// shared empty array.
		/// </summary>
		[HAsyncStatic, HStrictResult]
		protected static byte[] BINARY(SqlParameter parameter, bool treatNullAsEmpty = false)
		=> GET<byte[]>(parameter) ?? (treatNullAsEmpty ? Array.Empty<byte>() : null);


		/** Nullables **/
		//  Tag: "VAL_N"

		[HAsyncStatic]
		protected static T? VAL_N<T>(SqlParameter parameter) where T : struct
		=> GET<T?>(parameter, true);

		/// <summary>
		/// STR called without its flag returns null for a null or DBNull output, and VAL_N above
		/// reads with the default flag set, so value types come back as null too.
		/// </summary>
		[HAsyncStatic, HOptionalResult]
		protected static string STR_N(SqlParameter parameter)
		=> STR(parameter);

		[HAsyncStatic, HOptionalResult]
		protected static string NS_N(SqlParameter parameter)
		=> STR_N(parameter);

		[HAsyncStatic]
		protected static int? INT_N(SqlParameter parameter)
		=> VAL_N<int>(parameter);

		[HAsyncStatic]
		protected static long? BIGINT_N(SqlParameter parameter)
		=> VAL_N<long>(parameter);

		[HAsyncStatic]
		protected static double? FP_N(SqlParameter parameter)
		=> VAL_N<double>(parameter);

		[HAsyncStatic]
		protected static decimal? DEC_N(SqlParameter parameter)
		=> VAL_N<decimal>(parameter);

		[HAsyncStatic]
		protected static bool? BOOL_N(SqlParameter parameter)
		=> VAL_N<bool>(parameter);

		[HAsyncStatic]
		protected static DateTime? DT_N(SqlParameter parameter)
		=> VAL_N<DateTime>(parameter);

		[HAsyncStatic]
		protected static DateTime? UTC_N(SqlParameter parameter)
		=> DT_N(parameter)?.ToUniversalTime();

		[HAsyncStatic]
		protected static Guid? GUID_N(SqlParameter parameter)
		=> VAL_N<Guid>(parameter);

		/// <summary>
		/// Returns null rather than an empty array for a null output.
		/// </summary>
		[HAsyncStatic, HOptionalResult]
		protected static byte[] BINARY_N(SqlParameter parameter)
		=> GET<byte[]>(parameter, true);

		/** strict nullables **/
		//   Tag: "VAL_";  (short nulls variant)

		[HAsyncStatic, HStrictResult]
		protected static T? _VAL<T>(SqlParameter parameter) where T : struct
		=> VAL_N<T>(parameter);

		/// <summary>
		/// The underscore getters, starting with _VAL above, delegate to the _N getters and behave
		/// identically to them.
		/// </summary>
		[HAsyncStatic, HStrictResult]
		protected static string _STR(SqlParameter parameter)
		=> STR_N(parameter);

		[HAsyncStatic, HStrictResult]
		protected static string _NS(SqlParameter parameter)
		=> STR_N(parameter);

		[HAsyncStatic, HStrictResult]
		protected static int? _INT(SqlParameter parameter)
		=> VAL_N<int>(parameter);

		[HAsyncStatic, HStrictResult]
		protected static long? _BIGINT(SqlParameter parameter)
		=> VAL_N<long>(parameter);

		[HAsyncStatic, HStrictResult]
		protected static double? _FP(SqlParameter parameter)
		=> VAL_N<double>(parameter);

		[HAsyncStatic, HStrictResult]
		protected static decimal? _DEC(SqlParameter parameter)
		=> VAL_N<decimal>(parameter);

		[HAsyncStatic, HStrictResult]
		protected static bool? _BOOL(SqlParameter parameter)
		=> VAL_N<bool>(parameter);

		[HAsyncStatic, HStrictResult]
		protected static DateTime? _DT(SqlParameter parameter)
		=> VAL_N<DateTime>(parameter);

		[HAsyncStatic, HStrictResult]
		protected static DateTime? _UTC(SqlParameter parameter)
		=> _DT(parameter)?.ToUniversalTime();

		[HAsyncStatic, HStrictResult]
		protected static Guid? _GUID(SqlParameter parameter)
		=> VAL_N<Guid>(parameter);

		[HAsyncStatic, HStrictResult]
		protected static byte[] _BINARY(SqlParameter parameter)
		=> BINARY_N(parameter);
	}
}
