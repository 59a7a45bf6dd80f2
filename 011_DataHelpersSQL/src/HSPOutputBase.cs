/*
 * Gives output-parameter classes protected static helpers for reading typed values from
 * SqlParameter objects, each forwarding to the matching method of HSPOutputReader so the reading
 * rules live in one place. The helpers come in three groups. The plain ones return non-nullable
 * values and take an optional flag that tells the reader to map a database null to zero, false,
 * empty or the type's default. The _N ones return nullable results and take no flag. The
 * underscore-prefixed ones call the plain helpers with the flag left false and only lift the
 * result to a nullable type.
 */
using System;
using System.Data.SqlClient;
using bratalio;

namespace DataHelpers.SQL
{
	//NN_RESULT
	[h_db_orm_type]
	public abstract class HSPOutputBase : property_nn_base
	{
		/// <summary>
		/// Reads any type through the reader's general path; T may be a reference type, so the
		/// result can be null when treatNullAsDefaultValue maps a null to default(T).
		/// </summary>
		[async_local, opt_result, strict_result]
		protected static T GET<T>(SqlParameter parameter, bool treatNullAsDefaultValue = false)
			=> HSPOutputReader.GET<T>(parameter, treatNullAsDefaultValue);
	
		/// <summary>
		/// Limited to value types; the reader also passes typeof(T) to gtype_check.ValueType before
		/// reading.
		/// </summary>
		[async_local, opt_result, strict_result]
		protected static T VAL<T>(SqlParameter parameter, bool treatNullAsDefaultValue = false)
			where T : struct
				=> HSPOutputReader.VAL<T>(parameter, treatNullAsDefaultValue);
	
		[async_local, strict_result]
		protected static string STR(SqlParameter parameter, bool treatNullAsEmpty = false)
			=> HSPOutputReader.STR(parameter, treatNullAsEmpty);
	
		[async_local, strict_result]
		protected static string NS(SqlParameter parameter, bool treatNullAsEmpty = false)
			=> HSPOutputReader.NS(parameter, treatNullAsEmpty);
	
		[async_local, strict_result]
		protected static int INT(SqlParameter parameter, bool treatNullAsZero = false)
			=> HSPOutputReader.INT(parameter, treatNullAsZero);
	
		[async_local, strict_result]
		protected static long BIGINT(SqlParameter parameter, bool treatNullAsZero = false)
			=> HSPOutputReader.BIGINT(parameter, treatNullAsZero);
	
		[async_local, strict_result]
		protected static double FP(SqlParameter parameter, bool treatNullAsZero = false)
			=> HSPOutputReader.FP(parameter, treatNullAsZero);
	
		[async_local, strict_result]
		protected static decimal DEC(SqlParameter parameter, bool treatNullAsZero = false)
			=> HSPOutputReader.DEC(parameter, treatNullAsZero);
		
		[async_local, strict_result]
		protected static bool BOOL(SqlParameter parameter, bool treatNullAsFalse = false)
			=> HSPOutputReader.BOOL(parameter, treatNullAsFalse);
	
		[async_local, strict_result]
		protected static DateTime DT(SqlParameter parameter)
			=> HSPOutputReader.DT(parameter);
	
		/// <summary>
		/// The reader converts the DateTime it reads with ToUniversalTime.
		/// </summary>
		[async_local, strict_result]
		protected static DateTime UTC(SqlParameter parameter)
			=> HSPOutputReader.UTC(parameter);
	
		[async_local, strict_result]
		protected static Guid GUID(SqlParameter parameter, bool treatNullAsEmpty = false)
			=> HSPOutputReader.GUID(parameter, treatNullAsEmpty);
	
		/// <summary>
		/// The reader already replaces a null array with an empty one, and the extra ?? here does
		/// the same, so callers always get an array.
		/// </summary>
		[async_local, strict_result]
		protected static byte[] BINARY(SqlParameter parameter, bool treatNullAsEmpty = false)
			=> HSPOutputReader.BINARY(parameter, treatNullAsEmpty) ?? Array.Empty<byte>();
	
	
	
		/// <summary>
		/// Nullable group: VAL_N reads through T?, and the string and byte[] readers ask for a null
		/// to be mapped to default, which for those types is null.
		/// </summary>
		[async_local]
		protected static T? VAL_N<T>(SqlParameter parameter)
			where T : struct
				=> HSPOutputReader.VAL_N<T>(parameter);
	
		[async_local]
		protected static string STR_N(SqlParameter parameter)
			=> HSPOutputReader.STR_N(parameter);
	
		[async_local]
		protected static string NS_N(SqlParameter parameter)
			=> HSPOutputReader.NS_N(parameter);
	
		[async_local]
		protected static int? INT_N(SqlParameter parameter)
			=> HSPOutputReader.INT_N(parameter);
	
		[async_local]
		protected static long? BIGINT_N(SqlParameter parameter)
			=> HSPOutputReader.BIGINT_N(parameter);
	
		[async_local]
		protected static double? FP_N(SqlParameter parameter)
			=> HSPOutputReader.FP_N(parameter);
	
		[async_local]
		protected static decimal? DEC_N(SqlParameter parameter)
			=> HSPOutputReader.DEC_N(parameter);
		
		[async_local]
		protected static bool? BOOL_N(SqlParameter parameter)
			=> HSPOutputReader.BOOL_N(parameter);
	
		[async_local]
		protected static DateTime? DT_N(SqlParameter parameter)
			=> HSPOutputReader.DT_N(parameter);
	
		[async_local]
		protected static DateTime? UTC_N(SqlParameter parameter)
			=> HSPOutputReader.UTC_N(parameter);
	
		[async_local]
		protected static Guid? GUID_N(SqlParameter parameter)
			=> HSPOutputReader.GUID_N(parameter);
	
		[async_local]
		protected static byte[] BINARY_N(SqlParameter parameter)
			=> HSPOutputReader.BINARY_N(parameter);
	
	
	
		/// <summary>
		/// Underscore group: the same value as the plain helper with its flag false, widened to a
		/// nullable type; for example _INT on a parameter holding 5 returns 5 as int?, and for the
		/// value-type helpers the result is never null because the plain helper returns a
		/// non-nullable value.
		/// </summary>
		[async_local, strict_result]
		protected static T? _VAL<T>(SqlParameter parameter)
			where T : struct
				=> VAL<T>(parameter);
	
		[async_local, strict_result]
		protected static string _STR(SqlParameter parameter)
			=> STR(parameter);
	
		[async_local, strict_result]
		protected static string _NS(SqlParameter parameter)
			=> NS(parameter);
	
		[async_local, strict_result]
		protected static int? _INT(SqlParameter parameter)
			=> INT(parameter);
	
		[async_local, strict_result]
		protected static long? _BIGINT(SqlParameter parameter)
			=> BIGINT(parameter);
	
		[async_local, strict_result]
		protected static double? _FP(SqlParameter parameter)
			=> FP(parameter);
	
		[async_local, strict_result]
		protected static decimal? _DEC(SqlParameter parameter)
			=> DEC(parameter);
		
		[async_local, strict_result]
		protected static bool? _BOOL(SqlParameter parameter)
			=> BOOL(parameter);
	
		[async_local, strict_result]
		protected static DateTime? _DT(SqlParameter parameter)
			=> DT(parameter);
	
		[async_local, strict_result]
		protected static DateTime? _UTC(SqlParameter parameter)
			=> UTC(parameter);
	
		[async_local, strict_result]
		protected static Guid? _GUID(SqlParameter parameter)
			=> GUID(parameter);
	
		[async_local, strict_result]
		protected static byte[] _BINARY(SqlParameter parameter)
			=> BINARY(parameter);
	
	}
	//NN_RESULT_END
}
