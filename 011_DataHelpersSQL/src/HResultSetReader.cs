using System;
using System.Data;
using System.Data.SqlClient;
using bratalio;

namespace DataHelpers.SQL
{
	/// <summary>
	/// Annotate class with "[h_db_orm_type]".
	/// _base_class;
	/// Utility wrapper for SQL data reader method calls.
	/// <para>
	/// Example:
	/// </para>
	/// <code>
	/// using DataHelpers.SQL;
	/// [..]
	/// if ( SetQueryResult()
	///     && SqlDataReader.VAL&lt;int&gt;("ReturnValue") == 0 )
	/// {
	///   UserId = STR("UserId");
	///   TeamId = STR_N("TeamId");
	///   UserState = INT("UserState");
	///   OwnerName = STR("OwnerName");
	///   OwnerEMail = STR("OwnerEMail");
	///   Starting = DT_N("Starting");
	///   Expires = DT_N("Expires");
	///   HasPro = VAL&lt;int&gt;("HasPro");
	///   TeamPlan = STR("TeamPlan");
	///   DisabledAt = DT_N("DisabledAt");
	///   return true;
	/// }
	/// else
	///   return false;
	/// </code>
	/// </summary>
	[h_db_orm_type]
	public class HResultSetReader
	{
		/// <summary>
		/// _api;
		/// Value of specified field from data reader.
		/// </summary>
		/// <param name="fieldName">
		/// Reader field name.
		/// </param>
		/// <param name="treatNullAsDefaultValue">
		/// If true, do not throw exception when reader contains NULL value.
		/// Instead, return default value for data type (e.g., null for strings
		/// and empty array for Binary).
		/// </param>
		/// <returns>
		/// <see cref="SqlDataReader.GetValue"/>
		/// </returns>
		/// <remarks>
		/// Use IDX to get field ordinal by name.
		/// </remarks>
		[async_local, opt_result]
		public static T GET<T>(string fieldName, bool treatNullAsDefaultValue = false)
			=> HDbQuery.GetFieldValue<T>(fieldName, treatNullAsDefaultValue);

		/// <summary>
		/// _api;
		/// Value of specified field from data reader.
		/// </summary>
		/// <param name="fieldName">
		/// Reader field name.
		/// </param>
		/// <param name="treatNullAsDefaultValue">
		/// If true, do not throw exception when reader contains NULL value.
		/// Instead, return default value for data type (e.g., 0 for numbers).
		/// </param>
		/// <returns>
		/// <see cref="SqlDataReader.GetValue"/>
		/// </returns>
		/// <remarks>
		/// <para>
		/// Use IDX to get field ordinal by name.
		/// </para>
		/// </remarks>
		[async_local, opt_result]
		public static T VAL<T>(string fieldName, bool treatNullAsDefaultValue = false)
			where T : struct
		{
			// Runs the type check before any read, so an unsuitable T fails here rather than
			// during the field access.
			gtype_check.ValueType(typeof(T));
			// All value-type accessors in this class funnel through this call, so the NULL policy
			// for value columns is decided here by treatNullAsDefaultValue.
			return HDbQuery.GetFieldValue<T>(fieldName, treatNullAsDefaultValue);
		}

		/// <summary>
		/// _api;
		/// Check for field in data reader.
		/// </summary>
		[async_local]
		public static bool EXISTS(string fieldName)
			=> HDbQuery.GetFieldIndex(fieldName, throwIfNotFound: false) >= 0;

		/// <summary>
		/// _api;
		/// Positive field index of specified field.
		/// </summary>
		[async_local, strict_result]
		public static int IDX(string fieldName)
			=> HDbQuery.GetFieldIndex(fieldName, throwIfNotFound: false);

		/// <summary>
		/// _api;
		/// Value from a string SQL column (e.g., NVARCHAR or NCHAR).
		/// </summary>
		[async_local, strict_result]
		public static string STR(string fieldName, bool treatNullAsEmpty = false )
			=> GET<string>(fieldName, treatNullAsEmpty) ?? string.Empty;

		/// <summary>
		/// _api;
		/// _result:: NonNull;
		/// Normalized value from a string SQL column (e.g., NVARCHAR or NCHAR).
		/// </summary>
		[async_local, strict_result]
		public static string NS(string fieldName, bool treatNullAsEmpty = false )
			=> HDbQuery.NormalizeStrValue(GET<string>(fieldName, treatNullAsEmpty));

		/// <summary>
		/// _api;
		/// Value from a numeric SQL column (e.g., SMALLINT, INT or VARINT).
		/// </summary>
		[async_local, strict_result]
		public static int INT(string fieldName, bool treatNullAsZero = false )
			=> VAL<int>(fieldName, treatNullAsZero);

		/// <summary>
		/// _api;
		/// _result:: NonNull;
		/// Value from a SQL BIGINT column.
		/// </summary>
		[async_local, strict_result]
		public static long BIGINT(string fieldName, bool treatNullAsZero = false )
			=> VAL<long>(fieldName, treatNullAsZero);

		/// <summary>
		/// _api;
		/// _result:: NonNull;
		/// Value from a floating point SQL column (e.g., FLOAT or REAL).
		/// </summary>
		[async_local, strict_result]
		public static double FP(string fieldName, bool treatNullAsZero = false)
			=> VAL<double>(fieldName, treatNullAsZero);

		/// <summary>
		/// _api;
		/// _result:: NonNull;
		/// Value from a decimal SQL column (e.g., SQL DECIMAL).
		/// </summary>
		[async_local, strict_result]
		public static decimal DEC(string fieldName, bool treatNullAsZero = false)
			=> VAL<decimal>(fieldName, treatNullAsZero);

		/// <summary>
		/// _api;
		/// _result:: NonNull;
		/// Value from a boolean SQL column (e.g., SQL BIT).
		/// </summary>
		[async_local, strict_result]
		public static bool BOOL(string fieldName, bool treatNullAsFalse = false)
			=> VAL<bool>(fieldName, treatNullAsFalse);

		/// <summary>
		/// _api;
		/// SQL date/time DateTime value.
		/// </summary>
		[async_local, strict_result]
		public static DateTime DT(string fieldName)
			=> VAL<DateTime>(fieldName);

		/// <summary>
		/// _api;
		/// SQL date/time DateTime value, converted to UTC.
		/// </summary>
		[async_local, strict_result]
		public static DateTime UTC(string fieldName)
			=> VAL<DateTime>(fieldName).ToUniversalTime();

		/// <summary>
		/// _api;
		/// _result:: NonNull;
		/// SQL GUID.
		/// </summary>
		[async_local, strict_result]
		public static Guid GUID(string fieldName, bool treatNullAsEmpty = false)
			=> VAL<Guid>(fieldName, treatNullAsEmpty);

		/// <summary>
		/// _api;
		/// SQL Binary value.
		/// </summary>
		[async_local, strict_result]
		public static byte[] BINARY(string fieldName, bool treatNullAsEmpty = false)
			=> GET<byte[]>(fieldName, treatNullAsEmpty) ?? Array.Empty<byte>();

		/// <summary>
		/// Nullable value of specified column.
		/// </summary>
		[async_local]
		public static T? VAL_N<T>(string fieldName)
			where T : struct
			=> HDbQuery.GetFieldValue<T?>(fieldName, treatNullAsDefaultValue: false);

		/// <summary>
		/// Nullable value of specified column.
		/// </summary>
		[async_local]
		public static string? STR_N(string fieldName)
			=> GET<string>(fieldName, treatNullAsDefaultValue: true);

		/// <summary>
		/// Nullable value of specified column.
		/// </summary>
		[async_local]
		public static string? NS_N(string fieldName)
		{
			// Passes true so that a NULL column comes back as null instead of throwing; the null
			// is then preserved, not normalized.
			var value = GET<string>(fieldName, treatNullAsDefaultValue: true);
			// NormalizeStrValue only sees non-null text, so this method can return null, while NS
			// always normalizes.
			return value != null ? HDbQuery.NormalizeStrValue(value) : null;
		}

		/// <summary>
		/// Nullable value of specified column.
		/// </summary>
		[async_local]
		public static int? INT_N(string fieldName)
			=> VAL_N<int>(fieldName);

		/// <summary>
		/// Nullable value of specified column.
		/// </summary>
		[async_local]
		public static long? BIGINT_N(string fieldName)
			=> VAL_N<long>(fieldName);

		/// <summary>
		/// Nullable value of specified column.
		/// </summary>
		[async_local]
		public static double? FP_N(string fieldName)
			=> VAL_N<double>(fieldName);

		/// <summary>
		/// Nullable value of specified column.
		/// </summary>
		[async_local]
		public static decimal? DEC_N(string fieldName)
			=> VAL_N<decimal>(fieldName);

		/// <summary>
		/// Nullable value of specified column.
		/// </summary>
		[async_local]
		public static bool? BOOL_N(string fieldName)
			=> VAL_N<bool>(fieldName);

		/// <summary>
		/// Nullable value of specified column.
		/// </summary>
		[async_local]
		public static DateTime? DT_N(string fieldName)
			=> VAL_N<DateTime>(fieldName);

		/// <summary>
		/// Nullable value of specified column.
		/// </summary>
		[async_local]
		public static DateTime? UTC_N(string fieldName)
		{
			// Reads the column as nullable so that a NULL column returns null rather than
			// throwing.
			var value = VAL_N<DateTime>(fieldName);
			// Only a non-null value is converted to UTC; null passes through unchanged.
			return value != null ? value.Value.ToUniversalTime() : null;
		}

		/// <summary>
		/// Nullable value of specified column.
		/// </summary>
		[async_local]
		public static Guid? GUID_N(string fieldName)
			=> VAL_N<Guid>(fieldName);

		/// <summary>
		/// Nullable value of specified column.
		/// </summary>
		[async_local]
		public static byte[]? BINARY_N(string fieldName)
			=> GET<byte[]>(fieldName, treatNullAsDefaultValue: true);
	
		/// <summary>
		/// Underscore-prefix non-nullable version of <see cref="VAL_N{T}"/>.
		/// _api;
		/// </summary>
		[async_local, strict_result]
		public static T? _VAL<T>(string fieldName)
			where T : struct
			=> VAL<T>(fieldName);

		/// <summary>
		/// Underscore-prefix non-nullable version of <see cref="STR_N"/>.
		/// _api;
		/// </summary>
		[async_local, strict_result]
		public static string _STR(string fieldName)
			=> STR(fieldName);

		/// <summary>
		/// Underscore-prefix non-nullable version of <see cref="NS"/>.
		/// _api;
		/// </summary>
		[async_local, strict_result]
		public static string _NS(string fieldName)
			=> NS(fieldName);

		/// <summary>
		/// Underscore-prefix non-nullable version of <see cref="INT_N"/>.
		/// _api;
		/// </summary>
		[async_local, strict_result]
		public static int? _INT(string fieldName)
			=> INT(fieldName);

		/// <summary>
		/// Underscore-prefix non-nullable version of <see cref="BIGINT_N"/>.
		/// _api;
		/// </summary>
		[async_local, strict_result]
		public static long? _BIGINT(string fieldName)
			=> BIGINT(fieldName);

		/// <summary>
		/// Underscore-prefix non-nullable version of <see cref="FP_N"/>.
		/// _api;
		/// </summary>
		[async_local, strict_result]
		public static double? _FP(string fieldName)
			=> FP(fieldName);

		/// <summary>
		/// Underscore-prefix non-nullable version of <see cref="DEC_N"/>.
		/// _api;
		/// </summary>
		[async_local, strict_result]
		public static decimal? _DEC(string fieldName)
			=> DEC(fieldName);

		/// <summary>
		/// Underscore-prefix non-nullable version of <see cref="BOOL_N"/>.
		/// _api;
		/// </summary>
		[async_local, strict_result]
		public static bool? _BOOL(string fieldName)
			=> BOOL(fieldName);

		/// <summary>
		/// Underscore-prefix non-nullable version of <see cref="DT_N"/>.
		/// _api;
		/// <see cref="HResultSetReader.DT_N"/>
		/// </summary>
		[async_local, strict_result]
		public static DateTime? _DT(string fieldName)
			=> DT(fieldName);

		/// <summary>
		/// Underscore-prefix non-nullable version of <see cref="UTC_N"/>.
		/// _api;
		/// </summary>
		[async_local, strict_result]
		public static DateTime? _UTC(string fieldName)
			=> UTC(fieldName);

		/// <summary>
		/// Underscore-prefix non-nullable version of <see cref="GUID_N"/>.
		/// _api;
		/// </summary>
		[async_local, strict_result]
		public static Guid? _GUID(string fieldName)
			=> GUID(fieldName);

		/// <summary>
		/// Underscore-prefix non-nullable version of <see cref="BINARY_N"/>.
		/// _api;
		/// </summary>
		[async_local, strict_result]
		public static byte[] _BINARY(string fieldName)
			=> BINARY(fieldName);
	}
}
