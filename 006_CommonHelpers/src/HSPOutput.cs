/*
 * Reads SQL Server stored-procedure output parameters into typed .NET values. HSPOutputReader
 * holds the public static readers: each typed reader funnels into GET or VAL, and both call
 * HSP.GetOutputParameterValue with the parameter and a flag for how a database null is handled.
 * HSPOutputBase repeats the same set as protected statics that forward to HSPOutputReader, so a
 * derived output class can call them by their short names. Readers come in three families: plain
 * ones with an optional null flag, _N ones that can give null results, and underscore-prefixed
 * ones that fix the flag to false.
 */
using System;
using System.Data.SqlClient;

namespace CommonHelpers
{
	/// <summary>
	/// Abstract base with no state of its own; most members pass their arguments unchanged to the
	/// HSPOutputReader method of the same name.
	/// </summary>
	[HDbOrmType]
	public abstract class HSPOutputBase : HPropertyNNBase
	{
		[HStrictResult][HOptionalResult][HAsyncStatic]
		protected static T GET<T>(SqlParameter parameter, bool treatNullAsDefaultValue = false) => HSPOutputReader.GET<T>(parameter, treatNullAsDefaultValue);

		[HStrictResult][HOptionalResult][HAsyncStatic]
		protected static T VAL<T>(SqlParameter parameter, bool treatNullAsDefaultValue = false) where T : struct => HSPOutputReader.VAL<T>(parameter, treatNullAsDefaultValue);

		[HStrictResult][HAsyncStatic]
		protected static string STR(SqlParameter parameter, bool treatNullAsEmpty = false) => HSPOutputReader.STR(parameter, treatNullAsEmpty);

		[HStrictResult][HAsyncStatic]
		protected static string NS(SqlParameter parameter, bool treatNullAsEmpty = false) => HSPOutputReader.NS(parameter, treatNullAsEmpty);

		[HStrictResult][HAsyncStatic]
		protected static int INT(SqlParameter parameter, bool treatNullAsZero = false) => HSPOutputReader.INT(parameter, treatNullAsZero);

		[HStrictResult][HAsyncStatic]
		protected static long BIGINT(SqlParameter parameter, bool treatNullAsZero = false) => HSPOutputReader.BIGINT(parameter, treatNullAsZero);

		[HStrictResult][HAsyncStatic]
		protected static double FP(SqlParameter parameter, bool treatNullAsZero = false) => HSPOutputReader.FP(parameter, treatNullAsZero);

		[HStrictResult][HAsyncStatic]
		protected static decimal DEC(SqlParameter parameter, bool treatNullAsZero = false) => HSPOutputReader.DEC(parameter, treatNullAsZero);

		[HStrictResult][HAsyncStatic]
		protected static bool BOOL(SqlParameter parameter, bool treatNullAsFalse = false) => HSPOutputReader.BOOL(parameter, treatNullAsFalse);

		[HStrictResult][HAsyncStatic]
		protected static DateTime DT(SqlParameter parameter) => HSPOutputReader.DT(parameter);

		[HStrictResult][HAsyncStatic]
		protected static DateTime UTC(SqlParameter parameter) => HSPOutputReader.UTC(parameter);

		[HStrictResult][HAsyncStatic]
		protected static Guid GUID(SqlParameter parameter, bool treatNullAsEmpty = false) => HSPOutputReader.GUID(parameter, treatNullAsEmpty);

		/// <summary>
		/// Any null that comes back is coalesced to a zero-length array, so BINARY here never
		/// returns null.
		/// </summary>
		[HStrictResult][HAsyncStatic]
		protected static byte[] BINARY(SqlParameter parameter, bool treatNullAsEmpty = false) => HSPOutputReader.BINARY(parameter, treatNullAsEmpty) ?? new byte[] { };


		[HAsyncStatic]
		protected static T? VAL_N<T>(SqlParameter parameter) where T : struct => HSPOutputReader.VAL_N<T>(parameter);

		[HOptionalResult][HAsyncStatic]
		protected static string STR_N(SqlParameter parameter) => HSPOutputReader.STR_N(parameter);

		[HOptionalResult][HAsyncStatic]
		protected static string NS_N(SqlParameter parameter) => HSPOutputReader.NS_N(parameter);

		[HAsyncStatic]
		protected static int? INT_N(SqlParameter parameter) => HSPOutputReader.INT_N(parameter);

		[HAsyncStatic]
		protected static long? BIGINT_N(SqlParameter parameter) => HSPOutputReader.BIGINT_N(parameter);

		[HAsyncStatic]
		protected static double? FP_N(SqlParameter parameter) => HSPOutputReader.FP_N(parameter);

		[HAsyncStatic]
		protected static decimal? DEC_N(SqlParameter parameter) => HSPOutputReader.DEC_N(parameter);

		[HAsyncStatic]
		protected static bool? BOOL_N(SqlParameter parameter) => HSPOutputReader.BOOL_N(parameter);

		[HAsyncStatic]
		protected static DateTime? DT_N(SqlParameter parameter) => HSPOutputReader.DT_N(parameter);

		[HAsyncStatic]
		protected static DateTime? UTC_N(SqlParameter parameter) => HSPOutputReader.UTC_N(parameter);

		[HAsyncStatic]
		protected static Guid? GUID_N(SqlParameter parameter) => HSPOutputReader.GUID_N(parameter);

		[HOptionalResult][HAsyncStatic]
		protected static byte[] BINARY_N(SqlParameter parameter) => HSPOutputReader.BINARY_N(parameter);


		/// <summary>
		/// The underscore readers fix the null flag to false and route through the plain readers
		/// above. The value-type ones widen the result to a nullable type, but the plain reader
		/// returns a non-nullable value, so the result from this path is never null.
		/// </summary>
		[HStrictResult][HAsyncStatic]
		protected static T? _VAL<T>(SqlParameter parameter) where T : struct => VAL<T>(parameter, false);

		[HStrictResult][HAsyncStatic]
		protected static string _STR(SqlParameter parameter) => STR(parameter, false);

		[HStrictResult][HAsyncStatic]
		protected static string _NS(SqlParameter parameter) => NS(parameter, false);

		[HStrictResult][HAsyncStatic]
		protected static int? _INT(SqlParameter parameter) => INT(parameter, false);

		[HStrictResult][HAsyncStatic]
		protected static long? _BIGINT(SqlParameter parameter) => BIGINT(parameter, false);

		[HStrictResult][HAsyncStatic]
		protected static double? _FP(SqlParameter parameter) => FP(parameter, false);

		[HStrictResult][HAsyncStatic]
		protected static decimal? _DEC(SqlParameter parameter) => DEC(parameter, false);

		[HStrictResult][HAsyncStatic]
		protected static bool? _BOOL(SqlParameter parameter) => BOOL(parameter, false);

		/// <summary>
		/// DT and UTC take no null flag, so they rely on the default of false in VAL.
		/// </summary>
		[HStrictResult][HAsyncStatic]
		protected static DateTime? _DT(SqlParameter parameter) => DT(parameter);

		[HStrictResult][HAsyncStatic]
		protected static DateTime? _UTC(SqlParameter parameter) => UTC(parameter);

		[HStrictResult][HAsyncStatic]
		protected static Guid? _GUID(SqlParameter parameter) => GUID(parameter, false);

		[HStrictResult][HAsyncStatic]
		protected static byte[] _BINARY(SqlParameter parameter) => BINARY(parameter, false);
	}

	/// <summary>
	/// Static readers that do the actual work; every path ends in HSP.GetOutputParameterValue, with
	/// GET used for string and byte[] and VAL or VAL_N for value types.
	/// </summary>
	[HDbOrmType]
	public class HSPOutputReader
	{
		/// <summary>
		/// Generic reader for any T with the flag forwarded unchanged; every string and byte[]
		/// reader in this class goes through here.
		/// </summary>
		[HStrictResult][HOptionalResult][HAsyncStatic]
		public static T GET<T>(SqlParameter parameter, bool treatNullAsDefaultValue = false) => HSP.GetOutputParameterValue<T>(parameter, treatNullAsDefaultValue);

		[HStrictResult][HOptionalResult][HAsyncStatic]
		public static T VAL<T>(SqlParameter parameter, bool treatNullAsDefaultValue = false) where T : struct
		{
			// The value-type check runs before the parameter is read, so a failing check stops the
			// read.
			HArgChecking.VerifyTypeIsValueType(typeof(T));

			return HSP.GetOutputParameterValue<T>(parameter, treatNullAsDefaultValue);
		}

		/// <summary>
		/// A null from GET is replaced by an empty string, so STR never returns null;
		/// treatNullAsEmpty is passed to GET as its null-as-default flag.
		/// </summary>
		[HStrictResult][HOptionalResult][HAsyncStatic]
		public static string STR(SqlParameter parameter, bool treatNullAsEmpty = false) => GET<string>(parameter, treatNullAsEmpty) ?? "";

		/// <summary>
		/// Unlike STR, there is no empty-string fallback: the string from GET goes to
		/// HDbQuery.NormalizeStrValue as it is, null included.
		/// </summary>
		[HStrictResult][HOptionalResult][HAsyncStatic]
		public static string NS(SqlParameter parameter, bool treatNullAsEmpty = false) => HDbQuery.NormalizeStrValue(GET<string>(parameter, treatNullAsEmpty));

		/// <summary>
		/// The numeric, bool and Guid readers are VAL with T fixed; default(T) for these types is
		/// 0, 0L, 0.0, 0m, false and Guid.Empty, which is what their flag names refer to.
		/// </summary>
		[HStrictResult][HAsyncStatic]
		public static int INT(SqlParameter parameter, bool treatNullAsZero = false) => VAL<int>(parameter, treatNullAsZero);

		[HStrictResult][HAsyncStatic]
		public static long BIGINT(SqlParameter parameter, bool treatNullAsZero = false) => VAL<long>(parameter, treatNullAsZero);

		[HStrictResult][HAsyncStatic]
		public static double FP(SqlParameter parameter, bool treatNullAsZero = false) => VAL<double>(parameter, treatNullAsZero);

		[HStrictResult][HAsyncStatic]
		public static decimal DEC(SqlParameter parameter, bool treatNullAsZero = false) => VAL<decimal>(parameter, treatNullAsZero);

		[HStrictResult][HAsyncStatic]
		public static bool BOOL(SqlParameter parameter, bool treatNullAsFalse = false) => VAL<bool>(parameter, treatNullAsFalse);

		[HStrictResult][HAsyncStatic]
		public static DateTime DT(SqlParameter parameter) => VAL<DateTime>(parameter);

		/// <summary>
		/// ToUniversalTime converts by the value's Kind: a Utc value is returned unchanged, while a
		/// Local or Unspecified one is shifted by the machine's offset, e.g. 12:00 read on a
		/// machine at UTC+2 becomes 10:00 with Kind Utc.
		/// </summary>
		[HStrictResult][HAsyncStatic]
		public static DateTime UTC(SqlParameter parameter) => VAL<DateTime>(parameter).ToUniversalTime();

		[HStrictResult][HAsyncStatic]
		public static Guid GUID(SqlParameter parameter, bool treatNullAsEmpty = false) => VAL<Guid>(parameter, treatNullAsEmpty);

		/// <summary>
		/// A null from GET becomes a zero-length array, so BINARY never returns null.
		/// </summary>
		[HStrictResult][HAsyncStatic]
		public static byte[] BINARY(SqlParameter parameter, bool treatNullAsEmpty = false) => GET<byte[]>(parameter, treatNullAsEmpty) ?? new byte[] { };


		/// <summary>
		/// Asks GetOutputParameterValue for T? rather than T, with the null flag false; unlike VAL,
		/// no value-type check is called first.
		/// </summary>
		[HOptionalResult][HAsyncStatic]
		public static T? VAL_N<T>(SqlParameter parameter) where T : struct => HSP.GetOutputParameterValue<T?>(parameter, false);

		/// <summary>
		/// Passes true as the null-as-default flag; default(string) is null, and no empty-string
		/// substitution follows as it does in STR.
		/// </summary>
		[HOptionalResult][HAsyncStatic]
		public static string STR_N(SqlParameter parameter) => GET<string>(parameter, true);

		[HOptionalResult][HAsyncStatic]
		public static string NS_N(SqlParameter parameter)
		{
			// Normalization is applied only to a non-null string; a null is returned as null
			// rather than passed to NormalizeStrValue, which differs from NS.
			var value = GET<string>(parameter, true);

			return value != null ? HDbQuery.NormalizeStrValue(value) : null;
		}

		[HAsyncStatic]
		public static int? INT_N(SqlParameter parameter) => VAL_N<int>(parameter);

		[HAsyncStatic]
		public static long? BIGINT_N(SqlParameter parameter) => VAL_N<long>(parameter);

		[HAsyncStatic]
		public static double? FP_N(SqlParameter parameter) => VAL_N<double>(parameter);

		[HAsyncStatic]
		public static decimal? DEC_N(SqlParameter parameter) => VAL_N<decimal>(parameter);

		[HAsyncStatic]
		public static bool? BOOL_N(SqlParameter parameter) => VAL_N<bool>(parameter);

		[HAsyncStatic]
		public static DateTime? DT_N(SqlParameter parameter) => VAL_N<DateTime>(parameter);

		/// <summary>
		/// The null-conditional operator skips the conversion when the read yields null, so null
		/// stays null; otherwise it converts as UTC does.
		/// </summary>
		[HAsyncStatic]
		public static DateTime? UTC_N(SqlParameter parameter) => VAL_N<DateTime>(parameter)?.ToUniversalTime();

		[HAsyncStatic]
		public static Guid? GUID_N(SqlParameter parameter) => VAL_N<Guid>(parameter);

		/// <summary>
		/// Unlike BINARY, no zero-length fallback is applied, so a null result is returned as null.
		/// </summary>
		[HOptionalResult][HAsyncStatic]
		public static byte[] BINARY_N(SqlParameter parameter) => GET<byte[]>(parameter, true);


		/// <summary>
		/// Same shape as the underscore readers in HSPOutputBase: the flag is fixed to false and
		/// non-nullable results are widened to nullable types.
		/// </summary>
		[HStrictResult][HAsyncStatic]
		public static T? _VAL<T>(SqlParameter parameter) where T : struct => VAL<T>(parameter, false);

		[HStrictResult][HAsyncStatic]
		public static string _STR(SqlParameter parameter) => STR(parameter, false);

		[HStrictResult][HAsyncStatic]
		public static string _NS(SqlParameter parameter) => NS(parameter, false);

		[HStrictResult][HAsyncStatic]
		public static int? _INT(SqlParameter parameter) => INT(parameter, false);

		[HStrictResult][HAsyncStatic]
		public static long? _BIGINT(SqlParameter parameter) => BIGINT(parameter, false);

		[HStrictResult][HAsyncStatic]
		public static double? _FP(SqlParameter parameter) => FP(parameter, false);

		[HStrictResult][HAsyncStatic]
		public static decimal? _DEC(SqlParameter parameter) => DEC(parameter, false);

		[HStrictResult][HAsyncStatic]
		public static bool? _BOOL(SqlParameter parameter) => BOOL(parameter, false);

		[HStrictResult][HAsyncStatic]
		public static DateTime? _DT(SqlParameter parameter) => DT(parameter);

		[HStrictResult][HAsyncStatic]
		public static DateTime? _UTC(SqlParameter parameter) => UTC(parameter);

		[HStrictResult][HAsyncStatic]
		public static Guid? _GUID(SqlParameter parameter) => GUID(parameter, false);

		[HStrictResult][HAsyncStatic]
		public static byte[] _BINARY(SqlParameter parameter) => BINARY(parameter, false);
	}
}
