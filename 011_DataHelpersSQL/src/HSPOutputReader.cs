/*
 * Reads typed values from SqlParameter output parameters after a stored procedure runs. Every path
 * ends in HSP.GetOutputParameterValue: GET calls it directly, VAL checks typeof(T) with
 * gtype_check.ValueType first, and VAL_N asks for T? instead of T. The typed methods built on
 * these three either pass a null flag through or post-process the value. The post-processing is an
 * empty-string or empty-array fallback, string normalization, or conversion to UTC. Other methods
 * only lift a non-nullable result to nullable.
 */
using System;
using System.Data.SqlClient;
using bratalio;

namespace DataHelpers.SQL
{
	[h_db_orm_type]
	public class HSPOutputReader
	{
		[async_local, opt_result, strict_result]
		public static T GET<T>(SqlParameter parameter, bool treatNullAsDefaultValue = false)
			=> HSP.GetOutputParameterValue<T>(parameter, treatNullAsDefaultValue);

		[async_local, opt_result, strict_result]
		public static T VAL<T>(SqlParameter parameter, bool treatNullAsDefaultValue = false)
			where T : struct
		{
			// The type check runs before the parameter is read.
			gtype_check.ValueType(typeof(T));
			return HSP.GetOutputParameterValue<T>(parameter, treatNullAsDefaultValue);
		}

		/// <summary>
		/// If GET returns null, STR returns an empty string, so with either flag value a null comes
		/// out as "" unless GET throws first.
		/// </summary>
		[async_local, opt_result, strict_result]
		public static string STR(SqlParameter parameter, bool treatNullAsEmpty = false)
			=> GET<string>(parameter, treatNullAsEmpty) ?? "";

		/// <summary>
		/// Unlike STR, NS has no empty-string fallback of its own; the value from GET, possibly
		/// null, goes straight to HDbQuery.NormalizeStrValue.
		/// </summary>
		[async_local, opt_result, strict_result]
		public static string NS(SqlParameter parameter, bool treatNullAsEmpty = false)
			=> HDbQuery.NormalizeStrValue(GET<string>(parameter, treatNullAsEmpty));

		[async_local, strict_result]
		public static int INT(SqlParameter parameter, bool treatNullAsZero = false)
			=> VAL<int>(parameter, treatNullAsZero);

		[async_local, strict_result]
		public static long BIGINT(SqlParameter parameter, bool treatNullAsZero = false)
			=> VAL<long>(parameter, treatNullAsZero);

		[async_local, strict_result]
		public static double FP(SqlParameter parameter, bool treatNullAsZero = false)
			=> VAL<double>(parameter, treatNullAsZero);

		[async_local, strict_result]
		public static decimal DEC(SqlParameter parameter, bool treatNullAsZero = false)
			=> VAL<decimal>(parameter, treatNullAsZero);

		[async_local, strict_result]
		public static bool BOOL(SqlParameter parameter, bool treatNullAsFalse = false)
			=> VAL<bool>(parameter, treatNullAsFalse);

		[async_local, strict_result]
		public static DateTime DT(SqlParameter parameter)
			=> VAL<DateTime>(parameter);

		/// <summary>
		/// ToUniversalTime treats a DateTime of Kind Local or Unspecified as local time, while a
		/// value already of Kind Utc is unchanged. With a local offset of +03:00, 12:00 read from
		/// the parameter becomes 09:00 UTC. UTC_N follows the same rule.
		/// </summary>
		[async_local, strict_result]
		public static DateTime UTC(SqlParameter parameter)
			=> VAL<DateTime>(parameter).ToUniversalTime();

		[async_local, strict_result]
		public static Guid GUID(SqlParameter parameter, bool treatNullAsEmpty = false)
			=> VAL<Guid>(parameter, treatNullAsEmpty);

		/// <summary>
		/// A null array is replaced by Array.Empty&lt;byte&gt;(), which returns a shared empty
		/// instance.
		/// </summary>
		[async_local, strict_result]
		public static byte[] BINARY(SqlParameter parameter, bool treatNullAsEmpty = false)
			=> GET<byte[]>(parameter, treatNullAsEmpty) ?? Array.Empty<byte>();



		[async_local]
		public static T? VAL_N<T>(SqlParameter parameter)
			where T : struct
				=> HSP.GetOutputParameterValue<T?>(parameter);

		/// <summary>
		/// Passing true asks GET to map a database null to default(string), which is null; BINARY_N
		/// does the same for byte[].
		/// </summary>
		[async_local]
		public static string? STR_N(SqlParameter parameter)
			=> GET<string>(parameter, true);

		[async_local]
		public static string? NS_N(SqlParameter parameter)
		{
			string? value = GET<string>(parameter, true);
			// Normalization runs only on a non-null value, so a null stays null rather than going
			// through NormalizeStrValue.
			return value == null ? null : HDbQuery.NormalizeStrValue(value);
		}

		[async_local]
		public static int? INT_N(SqlParameter parameter)
			=> VAL_N<int>(parameter);

		[async_local]
		public static long? BIGINT_N(SqlParameter parameter)
			=> VAL_N<long>(parameter);

		[async_local]
		public static double? FP_N(SqlParameter parameter)
			=> VAL_N<double>(parameter);

		[async_local]
		public static decimal? DEC_N(SqlParameter parameter)
			=> VAL_N<decimal>(parameter);

		[async_local]
		public static bool? BOOL_N(SqlParameter parameter)
			=> VAL_N<bool>(parameter);

		[async_local]
		public static DateTime? DT_N(SqlParameter parameter)
			=> VAL_N<DateTime>(parameter);

		[async_local]
		public static DateTime? UTC_N(SqlParameter parameter)
		{
			DateTime? value = VAL_N<DateTime>(parameter);
			// Null is returned unchanged; only a present value is converted to UTC.
			return value == null ? null : value.Value.ToUniversalTime();
		}

		[async_local]
		public static Guid? GUID_N(SqlParameter parameter)
			=> VAL_N<Guid>(parameter);

		[async_local]
		public static byte[]? BINARY_N(SqlParameter parameter)
			=> GET<byte[]>(parameter, true);



		/// <summary>
		/// Underscore group: each calls the strict reader with its flag false and only widens the
		/// return type, so for value types a null never comes out of these methods.
		/// </summary>
		[async_local, strict_result]
		public static T? _VAL<T>(SqlParameter parameter)
			where T : struct
				=> VAL<T>(parameter);

		[async_local, strict_result]
		public static string? _STR(SqlParameter parameter)
			=> STR(parameter);

		[async_local, strict_result]
		public static string? _NS(SqlParameter parameter)
			=> NS(parameter);

		[async_local, strict_result]
		public static int? _INT(SqlParameter parameter)
			=> INT(parameter);

		[async_local, strict_result]
		public static long? _BIGINT(SqlParameter parameter)
			=> BIGINT(parameter);

		[async_local, strict_result]
		public static double? _FP(SqlParameter parameter)
			=> FP(parameter);

		[async_local, strict_result]
		public static decimal? _DEC(SqlParameter parameter)
			=> DEC(parameter);

		[async_local, strict_result]
		public static bool? _BOOL(SqlParameter parameter)
			=> BOOL(parameter);

		[async_local, strict_result]
		public static DateTime? _DT(SqlParameter parameter)
			=> DT(parameter);

		[async_local, strict_result]
		public static DateTime? _UTC(SqlParameter parameter)
			=> UTC(parameter);

		[async_local, strict_result]
		public static Guid? _GUID(SqlParameter parameter)
			=> GUID(parameter);

		[async_local, strict_result]
		public static byte[] _BINARY(SqlParameter parameter)
			=> BINARY(parameter);

	}
}
