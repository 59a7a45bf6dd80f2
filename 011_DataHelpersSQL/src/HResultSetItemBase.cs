using System;
using System.Runtime.CompilerServices;
using System.Data.SqlClient;
using bratalio;

namespace DataHelpers.SQL
{
	/// <summary>
	/// Annotate class with "[h_db_orm_type]".
	/// _base_class;
	/// Base class for type used to access a single row of a SQL result set.
	/// See <see cref="XHDbQuery.FillModelCollectionFromQuery"/> for usage.
	/// <para>
	/// Example:
	/// </para>
	/// <code>
	/// [h_db_orm_type]
	/// public class HUserItem : HResultSetItemBase
	/// {
	///   public static readonly HUserItem Empty = new HUserItem(HDbQuery.EmptyReader);
	///
	///   public string UserId => STR();
	///   public string UserCode => STR();
	///   public string AccountId => STR();
	///   public string AccountCode => STR();
	///   public string AccountName => STR();
	///   public int? Role => INT_N();
	///   public string Title => STR();
	///   public string EMail => STR();
	///   public DateTime? Activated => DT_N();
	///   public int? IsDisabled => INT_N();
	///
	///   private HUserItem() => default;
	///
	///   public HUserItem(SqlDataReader rdr)
	///   {
	///     UseResultSet(rdr);
	///   }
	/// }
	/// </code>
	/// </summary>
	[h_db_orm_type]
	public abstract class HResultSetItemBase : property_nn_base
	{
		/// <summary>
		/// Maps a caller's member name to its column name through property_nn.NameAuto; every
		/// single-argument and bool-first overload in this class routes its CallerMemberName value
		/// through here.
		/// </summary>
		private static string PropertyName(string propertyName)
			=> property_nn.NameAuto(propertyName);

		/// <summary>
		/// Same mapping through property_nn.NameAutoN, used only by the underscore-prefixed
		/// accessors whose property names carry the leading underscore. Mixing the two helpers up
		/// changes which column is looked up.
		/// </summary>
		private static string PropertyNameN(string propertyNameN)
			=> property_nn.NameAutoN(propertyNameN);

		/// <summary>
		/// Reads HDbQuery.HasData on each access rather than caching it, so derived types see the
		/// state of whatever query result is current when the property is read.
		/// </summary>
		[async_local]
		protected static bool has_data => HDbQuery.HasData;

		/// <summary>
		/// Also read from HDbQuery on each access; it is not computed here as the negation of
		/// has_data, so the two can only disagree if HDbQuery makes them.
		/// </summary>
		[async_local]
		protected static bool no_data => HDbQuery.NoData;

		/// <summary>
		/// _api;
		/// Return value of specified reader field as a reference type.
		/// </summary>
		/// <param name="columnName">
		/// SQL ColumnName of value to return.
		/// </param>
		/// <param name="treatNullAsDefaultValue">
		/// If true, do not throw exception when reader contains NULL value.
		/// Instead, return default value for data type (e.g., null for strings
		/// and empty array for Binary).
		/// </param>
		/// <returns>
		/// <see cref="SqlDataReader.GetValue"/>
		/// </returns>
		[async_local, strict_result, opt_result]
		protected static T GET<T>(string columnName, bool treatNullAsDefaultValue = false)
			=> HResultSetReader.GET<T>(columnName, treatNullAsDefaultValue);

		/// <summary>
		/// _api;
		/// Return non-nullable value of specified reader field as a reference
		/// type.
		/// <para>
		/// Column name is <c>PropertyName</c>. Underscore at the end or at the
		/// beginning is replaced with dollar sign.
		/// </para>
		/// </summary>
		[async_local, strict_result]
		protected static T GET<T>([CallerMemberName] string propertyName = "")
			=> HResultSetReader.GET<T>(PropertyName(propertyName));

		/// <summary>
		/// _api;
		/// Return value of specified reader field as a reference type.
		/// <para>
		/// Column name is <c>PropertyName</c>. Underscore at the end or at the
		/// beginning is replaced with dollar sign.
		/// </para>
		/// </summary>
		/// <param name="treatNullAsDefaultValue">
		/// If true, do not throw exception when reader contains NULL value.
		/// Instead, return default value for data type (e.g., null for strings
		/// and empty array for Binary).
		/// </param>
		/// <returns>
		/// <see cref="SqlDataReader.GetValue"/>
		/// </returns>
		[async_local, strict_result, opt_result]
		protected static T GET<T>(
			bool treatNullAsDefaultValue
			, [CallerMemberName] string propertyName = "")
			=> HResultSetReader.GET<T>(PropertyName(propertyName), treatNullAsDefaultValue);

		/// <summary>
		/// _api;
		/// Return value of specified reader field as a value type.
		/// </summary>
		/// <param name="columnName">
		/// SQL ColumnName of value to return.
		/// </param>
		/// <param name="treatNullAsDefaultValue">
		/// If true, do not throw exception when reader contains NULL value.
		/// Instead, return default value for data type (e.g., 0 for numbers).
		/// </param>
		/// <returns>
		/// <see cref="SqlDataReader.GetValue"/>
		/// </returns>
		[async_local, strict_result, opt_result]
		protected static T VAL<T>(string columnName, bool treatNullAsDefaultValue = false)
			where T : struct
			=> HResultSetReader.VAL<T>(columnName, treatNullAsDefaultValue);

		/// <summary>
		/// _api;
		/// Return non-nullable value of specified reader field as a value type.
		/// <para>
		/// Column name is <c>PropertyName</c>. Underscore at the end or at the
		/// beginning is replaced with dollar sign.
		/// </para>
		/// </summary>
		[async_local, strict_result]
		protected static T VAL<T>([CallerMemberName] string propertyName = "")
			where T : struct
			=> HResultSetReader.VAL<T>(PropertyName(propertyName));

		/// <summary>
		/// _api;
		/// Return value of specified reader field as a value type.
		/// <para>
		/// Column name is <c>PropertyName</c>. Underscore at the end or at the
		/// beginning is replaced with dollar sign.
		/// </para>
		/// </summary>
		/// <param name="treatNullAsDefaultValue">
		/// If true, do not throw exception when reader contains NULL value.
		/// Instead, return default value for data type (e.g., 0 for numbers).
		/// </param>
		/// <returns>
		/// <see cref="SqlDataReader.GetValue"/>
		/// </returns>
		[async_local, strict_result, opt_result]
		protected static T VAL<T>(
			bool treatNullAsDefaultValue
			, [CallerMemberName] string propertyName = "")
			where T : struct
			=> HResultSetReader.VAL<T>(PropertyName(propertyName), treatNullAsDefaultValue);

		/// <summary>
		/// _api;
		/// Check for column in result set.
		/// <para>
		/// Column name is <c>PropertyName</c>. Underscore at the end or at the
		/// beginning is replaced with dollar sign.
		/// </para>
		/// </summary>
		[async_local]
		protected static bool EXISTS([CallerMemberName] string propertyName = "")
			=> HResultSetReader.EXISTS(PropertyName(propertyName));

		/// <summary>
		/// _api;
		/// Positive field index of specified column in result set.
		/// <para>
		/// Column name is <c>PropertyName</c>. Underscore at the end or at the
		/// beginning is replaced with dollar sign.
		/// </para>
		/// </summary>
		[async_local, strict_result]
		protected static int IDX([CallerMemberName] string propertyName = "")
			=> HResultSetReader.IDX(PropertyName(propertyName));

		/// <summary>
		/// _api;
		/// SQL string (NVARCHAR or NCHAR).
		/// </summary>
		[async_local, strict_result]
		protected static string STR(string columnName, bool treatNullAsEmpty = false)
			=> HResultSetReader.STR(columnName, treatNullAsEmpty);

		/// <summary>
		/// _api;
		/// Non-nullable value of specified column. SQL NVARCHAR or NCHAR.
		/// <para>
		/// Column name is <c>PropertyName</c>. Underscore at the end or at the
		/// beginning is replaced with dollar sign.
		/// </para>
		/// </summary>
		[async_local, strict_result]
		protected static string STR([CallerMemberName] string propertyName = "")
			=> HResultSetReader.STR(PropertyName(propertyName));

		/// <summary>
		/// _api;
		/// Value of specified column. SQL NVARCHAR or NCHAR.
		/// <para>
		/// Column name is <c>PropertyName</c>. Underscore at the end or at the
		/// beginning is replaced with dollar sign.
		/// </para>
		/// </summary>
		[async_local, strict_result]
		protected static string STR(
			bool treatNullAsEmpty
			, [CallerMemberName] string propertyName = "")
			=> HResultSetReader.STR(PropertyName(propertyName), treatNullAsEmpty);

		/// <summary>
		/// _api;
		/// Non-null SQL string column value.
		/// </summary>
		[async_local, strict_result]
		protected static string NS(string columnName, bool treatNullAsEmpty = false)
			=> HResultSetReader.NS(columnName, treatNullAsEmpty);

		/// <summary>
		/// _api;
		/// Non-null SQL string.
		/// <para>
		/// Column name is <c>PropertyName</c>. Underscore at the end or at the
		/// beginning is replaced with dollar sign.
		/// </para>
		/// </summary>
		[async_local, strict_result]
		protected static string NS([CallerMemberName] string propertyName = "")
			=> HResultSetReader.NS(PropertyName(propertyName));

		/// <summary>
		/// _api;
		/// Non-null SQL string.
		/// <para>
		/// Column name is <c>PropertyName</c>. Underscore at the end or at the
		/// beginning is replaced with dollar sign.
		/// </para>
		/// </summary>
		[async_local, strict_result]
		protected static string NS(
			bool treatNullAsEmpty
			, [CallerMemberName] string propertyName = "")
			=> HResultSetReader.NS(PropertyName(propertyName), treatNullAsEmpty);

		/// <summary>
		/// _api;
		/// Value from numeric SQL column (e.g., SMALLINT, INT or VARINT), or
		/// zero if column is null.
		/// </summary>
		[async_local, strict_result]
		protected static int INT(string columnName, bool treatNullAsZero = false)
			=> HResultSetReader.INT(columnName, treatNullAsZero);

		/// <summary>
		/// _api;
		/// Value from numeric SQL column (e.g., SMALLINT, INT or VARINT),
		/// <para>
		/// Column name is <c>PropertyName</c>. Underscore at the end or at the
		/// beginning is replaced with dollar sign.
		/// </para>
		/// </summary>
		[async_local, strict_result]
		protected static int INT([CallerMemberName] string propertyName = "")
			=> HResultSetReader.INT(PropertyName(propertyName));

		/// <summary>
		/// _api;
		/// Value from numeric SQL column (e.g., SMALLINT, INT or VARINT),
		/// <para>
		/// Column name is <c>PropertyName</c>. Underscore at the end or at the
		/// beginning is replaced with dollar sign.
		/// </para>
		/// </summary>
		[async_local, strict_result]
		protected static int INT(
			bool treatNullAsZero
			, [CallerMemberName] string propertyName = "")
			=> HResultSetReader.INT(PropertyName(propertyName), treatNullAsZero);

		/// <summary>
		/// _api;
		/// Value from SQL BIGINT column.
		/// </summary>
		[async_local, strict_result]
		protected static long BIGINT(string columnName, bool treatNullAsZero = false)
			=> HResultSetReader.BIGINT(columnName, treatNullAsZero);

		/// <summary>
		/// _api;
		/// Value from SQL BIGINT column.
		/// <para>
		/// Column name is <c>PropertyName</c>. Underscore at the end or at the
		/// beginning is replaced with dollar sign.
		/// </para>
		/// </summary>
		[async_local, strict_result]
		protected static long BIGINT([CallerMemberName] string propertyName = "")
			=> HResultSetReader.BIGINT(PropertyName(propertyName));

		/// <summary>
		/// _api;
		/// Value from SQL BIGINT column.
		/// <para>
		/// Column name is <c>PropertyName</c>. Underscore at the end or at the
		/// beginning is replaced with dollar sign.
		/// </para>
		/// </summary>
		[async_local, strict_result]
		protected static long BIGINT(
			bool treatNullAsZero
			, [CallerMemberName] string propertyName = "")
			=> HResultSetReader.BIGINT(PropertyName(propertyName), treatNullAsZero);

		/// <summary>
		/// _api;
		/// Value from floating point SQL column (e.g., FLOAT, REAL),
		/// or zero if column is null.
		/// </summary>
		[async_local, strict_result]
		protected static double FP(string columnName, bool treatNullAsZero = false)
			=> HResultSetReader.FP(columnName, treatNullAsZero);

		/// <summary>
		/// _api;
		/// Value from floating point SQL column (e.g., FLOAT or REAL),
		/// <para>
		/// Column name is <c>PropertyName</c>. Underscore at the end or at the
		/// beginning is replaced with dollar sign.
		/// </para>
		/// </summary>
		[async_local, strict_result]
		protected static double FP([CallerMemberName] string propertyName = "")
			=> HResultSetReader.FP(PropertyName(propertyName));

		/// <summary>
		/// _api;
		/// Value from floating point SQL column (e.g., FLOAT or REAL),
		/// <para>
		/// Column name is <c>PropertyName</c>. Underscore at the end or at the
		/// beginning is replaced with dollar sign.
		/// </para>
		/// </summary>
		[async_local, strict_result]
		protected static double FP(
			bool treatNullAsZero
			, [CallerMemberName] string propertyName = "")
			=> HResultSetReader.FP(PropertyName(propertyName), treatNullAsZero);

		/// <summary>
		/// _api;
		/// Value from floating point SQL column (e.g., DECIMAL), or zero if
		/// column is null.
		/// </summary>
		[async_local, strict_result]
		protected static decimal DEC(string columnName, bool treatNullAsZero = false)
			=> HResultSetReader.DEC(columnName, treatNullAsZero);

		/// <summary>
		/// _api;
		/// Value from SQL DECIMAL column.
		/// <para>
		/// Column name is <c>PropertyName</c>. Underscore at the end or at the
		/// beginning is replaced with dollar sign.
		/// </para>
		/// </summary>
		[async_local, strict_result]
		protected static decimal DEC([CallerMemberName] string propertyName = "")
			=> HResultSetReader.DEC(PropertyName(propertyName));

		/// <summary>
		/// _api;
		/// Value from SQL DECIMAL column.
		/// <para>
		/// Column name is <c>PropertyName</c>. Underscore at the end or at the
		/// beginning is replaced with dollar sign.
		/// </para>
		/// </summary>
		[async_local, strict_result]
		protected static decimal DEC(
			bool treatNullAsZero
			, [CallerMemberName] string propertyName = "")
			=> HResultSetReader.DEC(PropertyName(propertyName), treatNullAsZero);

		/// <summary>
		/// _api;
		/// Value from a boolean SQL column (e.g., SQL BIT),
		/// or false if column is null.
		/// </summary>
		[async_local, strict_result]
		protected static bool BOOL(string columnName, bool treatNullAsFalse = false)
			=> HResultSetReader.BOOL(columnName, treatNullAsFalse);

		/// <summary>
		/// _api;
		/// Value from boolean SQL column (e.g., BIT),
		/// <para>
		/// Column name is <c>PropertyName</c>. Underscore at the end or at the
		/// beginning is replaced with dollar sign.
		/// </para>
		/// </summary>
		[async_local, strict_result]
		protected static bool BOOL([CallerMemberName] string propertyName = "")
			=> HResultSetReader.BOOL(PropertyName(propertyName));

		/// <summary>
		/// _api;
		/// Value from boolean SQL column (e.g., BIT),
		/// <para>
		/// Column name is <c>PropertyName</c>. Underscore at the end or at the
		/// beginning is replaced with dollar sign.
		/// </para>
		/// </summary>
		[async_local, strict_result]
		protected static bool BOOL(
			bool treatNullAsFalse
			, [CallerMemberName] string propertyName = "")
			=> HResultSetReader.BOOL(PropertyName(propertyName), treatNullAsFalse);

		/// <summary>
		/// _api;
		/// SQL date/time DateTime value.
		/// </summary>
		[async_local, strict_result]
		protected static DateTime DT([CallerMemberName] string propertyName = "")
			=> HResultSetReader.DT(PropertyName(propertyName));

		/// <summary>
		/// _api;
		/// SQL date/time DateTime value, converted to UTC.
		/// </summary>
		[async_local, strict_result]
		protected static DateTime UTC([CallerMemberName] string propertyName = "")
			=> HResultSetReader.UTC(PropertyName(propertyName));

		/// <summary>
		/// _api;
		/// SQL GUID, or empty if column is null
		/// </summary>
		[async_local, strict_result]
		protected static Guid GUID(string columnName, bool treatNullAsEmpty = false)
			=> HResultSetReader.GUID(columnName, treatNullAsEmpty);

		/// <summary>
		/// _api;
		/// SQL GUID
		/// <para>
		/// Column name is <c>PropertyName</c>. Underscore at the end or at the
		/// beginning is replaced with dollar sign.
		/// </para>
		/// </summary>
		[async_local, strict_result]
		protected static Guid GUID([CallerMemberName] string propertyName = "")
			=> HResultSetReader.GUID(PropertyName(propertyName));

		/// <summary>
		/// _api;
		/// SQL GUID
		/// <para>
		/// Column name is <c>PropertyName</c>. Underscore at the end or at the
		/// beginning is replaced with dollar sign.
		/// </para>
		/// </summary>
		[async_local, strict_result]
		protected static Guid GUID(
			bool treatNullAsEmpty
			, [CallerMemberName] string propertyName = "")
			=> HResultSetReader.GUID(PropertyName(propertyName), treatNullAsEmpty);

		/// <summary>
		/// _api;
		/// SQL Binary, or empty byte[] if column is null
		/// </summary>
		[async_local, strict_result]
		protected static byte[] BINARY(string columnName, bool treatNullAsEmpty = false)
			=> HResultSetReader.BINARY(columnName, treatNullAsEmpty);

		/// <summary>
		/// _api;
		/// SQL Binary
		/// <para>
		/// Column name is <c>PropertyName</c>. Underscore at the end or at the
		/// beginning is replaced with dollar sign.
		/// </para>
		/// </summary>
		[async_local, strict_result]
		protected static byte[] BINARY([CallerMemberName] string propertyName = "")
			=> HResultSetReader.BINARY(PropertyName(propertyName));

		/// <summary>
		/// _api;
		/// SQL Binary
		/// <para>
		/// Column name is <c>PropertyName</c>. Underscore at the end or at the
		/// beginning is replaced with dollar sign.
		/// </para>
		/// </summary>
		[async_local, strict_result]
		protected static byte[] BINARY(
			bool treatNullAsEmpty
			, [CallerMemberName] string propertyName = "")
			=> HResultSetReader.BINARY(PropertyName(propertyName), treatNullAsEmpty);

		/// <summary>
		/// Nullable value of specified column.
		///<para>
		/// Column name is <c>PropertyName</c>. Underscore at the end or at the
		/// beginning is replaced with dollar sign.
		/// </para>
		/// </summary>
		[async_local]
		protected static T? VAL_N<T>([CallerMemberName] string propertyName = "")
			where T : struct
			=> HResultSetReader.VAL_N<T>(PropertyName(propertyName));

		/// <summary>
		/// Nullable value of specified column.
		/// </summary>
		[async_local]
		protected static string? STR_N([CallerMemberName] string propertyName = "")
			=> HResultSetReader.STR_N(PropertyName(propertyName));

		/// <summary>
		/// Nullable value of specified column.
		///<para>
		/// Column name is <c>PropertyName</c>. Underscore at the end or at the
		/// beginning is replaced with dollar sign.
		/// </para>
		/// </summary>
		[async_local]
		protected static string? NS_N([CallerMemberName] string propertyName = "")
			=> HResultSetReader.NS_N(PropertyName(propertyName));

		/// <summary>
		/// Nullable value of specified column.
		///<para>
		/// Column name is <c>PropertyName</c>. Underscore at the end or at the
		/// beginning is replaced with dollar sign.
		/// </para>
		/// </summary>
		[async_local]
		protected static int? INT_N([CallerMemberName] string propertyName = "")
			=> HResultSetReader.INT_N(PropertyName(propertyName));

		/// <summary>
		/// Nullable value of specified column.
		///<para>
		/// Column name is <c>PropertyName</c>. Underscore at the end or at the
		/// beginning is replaced with dollar sign.
		/// </para>
		/// </summary>
		[async_local]
		protected static long? BIGINT_N([CallerMemberName] string propertyName = "")
			=> HResultSetReader.BIGINT_N(PropertyName(propertyName));

		/// <summary>
		/// Nullable value of specified column.
		///<para>
		/// Column name is <c>PropertyName</c>. Underscore at the end or at the
		/// beginning is replaced with dollar sign.
		/// </para>
		/// </summary>
		[async_local]
		protected static double? FP_N([CallerMemberName] string propertyName = "")
			=> HResultSetReader.FP_N(PropertyName(propertyName));

		/// <summary>
		/// Nullable value of specified column.
		///<para>
		/// Column name is <c>PropertyName</c>. Underscore at the end or at the
		/// beginning is replaced with dollar sign.
		/// </para>
		/// </summary>
		[async_local]
		protected static decimal? DEC_N([CallerMemberName] string propertyName = "")
			=> HResultSetReader.DEC_N(PropertyName(propertyName));

		/// <summary>
		/// Nullable value of specified column.
		///<para>
		/// Column name is <c>PropertyName</c>. Underscore at the end or at the
		/// beginning is replaced with dollar sign.
		/// </para>
		/// </summary>
		[async_local]
		protected static bool? BOOL_N([CallerMemberName] string propertyName = "")
			=> HResultSetReader.BOOL_N(PropertyName(propertyName));

		/// <summary>
		/// Nullable value of specified column.
		///<para>
		/// Column name is <c>PropertyName</c>. Underscore at the end or at the
		/// beginning is replaced with dollar sign.
		/// </para>
		/// </summary>
		[async_local]
		protected static DateTime? DT_N([CallerMemberName] string propertyName = "")
			=> HResultSetReader.DT_N(PropertyName(propertyName));

		/// <summary>
		/// Nullable value of specified column.
		///<para>
		/// Column name is <c>PropertyName</c>. Underscore at the end or at the
		/// beginning is replaced with dollar sign.
		/// </para>
		/// </summary>
		[async_local]
		protected static DateTime? UTC_N([CallerMemberName] string propertyName = "")
			=> HResultSetReader.UTC_N(PropertyName(propertyName));

		/// <summary>
		/// Nullable value of specified column.
		///<para>
		/// Column name is <c>PropertyName</c>. Underscore at the end or at the
		/// beginning is replaced with dollar sign.
		/// </para>
		/// </summary>
		[async_local]
		protected static Guid? GUID_N([CallerMemberName] string propertyName = "")
			=> HResultSetReader.GUID_N(PropertyName(propertyName));

		/// <summary>
		/// Nullable value of specified column.
		///<para>
		/// Column name is <c>PropertyName</c>. Underscore at the end or at the
		/// beginning is replaced with dollar sign.
		/// </para>
		/// </summary>
		[async_local]
		protected static byte[]? BINARY_N([CallerMemberName] string propertyName = "")
			=> HResultSetReader.BINARY_N(PropertyName(propertyName));

		/// <summary>
		/// Underscore-prefix non-nullable version of <see cref="VAL_N{T}"/>.
		/// _api;
		/// <para>
		/// Column name is <c>PropertyName</c> with underscore removed. Begin or
		/// end underscore is replaced with dollar sign.
		/// </para>
		/// </summary>
		[async_local, strict_result]
		protected static T? _VAL<T>(
			[CallerMemberName] string propertyNameN = "")
			where T : struct
			=> HResultSetReader.VAL<T>(PropertyNameN(propertyNameN));

		/// <summary>
		/// Underscore-prefix non-nullable version of <see cref="STR_N"/>.
		/// _api;
		/// <para>
		/// Column name is <c>PropertyName</c> with underscore removed. Begin or
		/// end underscore is replaced with dollar sign.
		/// </para>
		/// </summary>
		[async_local, strict_result]
		protected static string _STR([CallerMemberName] string propertyNameN = "")
			=> HResultSetReader.STR(PropertyNameN(propertyNameN));

		/// <summary>
		/// Underscore-prefix non-nullable version of <see cref="NS"/>.
		/// _api;
		/// <para>
		/// Column name is <c>PropertyName</c> with underscore removed. Begin or
		/// end underscore is replaced with dollar sign.
		/// </para>
		/// </summary>
		[async_local, strict_result]
		protected static string _NS([CallerMemberName] string propertyNameN = "")
			=> HResultSetReader.NS(PropertyNameN(propertyNameN));

		/// <summary>
		/// Underscore-prefix non-nullable version of <see cref="INT_N"/>.
		/// _api;
		/// <para>
		/// Column name is <c>PropertyName</c> with underscore removed. Begin or
		/// end underscore is replaced with dollar sign.
		/// </para>
		/// </summary>
		[async_local, strict_result]
		protected static int? _INT([CallerMemberName] string propertyNameN = "")
			=> HResultSetReader.INT(PropertyNameN(propertyNameN));

		/// <summary>
		/// Underscore-prefix non-nullable version of <see cref="BIGINT_N"/>.
		/// _api;
		/// <para>
		/// Column name is <c>PropertyName</c> with underscore removed. Begin or
		/// end underscore is replaced with dollar sign.
		/// </para>
		/// </summary>
		[async_local, strict_result]
		protected static long? _BIGINT([CallerMemberName] string propertyNameN = "")
			=> HResultSetReader.BIGINT(PropertyNameN(propertyNameN));

		/// <summary>
		/// Underscore-prefix non-nullable version of <see cref="FP_N"/>.
		/// _api;
		/// <para>
		/// Column name is <c>PropertyName</c> with underscore removed. Begin or
		/// end underscore is replaced with dollar sign.
		/// </para>
		/// </summary>
		[async_local, strict_result]
		protected static double? _FP([CallerMemberName] string propertyNameN = "")
			=> HResultSetReader.FP(PropertyNameN(propertyNameN));

		/// <summary>
		/// Underscore-prefix non-nullable version of <see cref="DEC_N"/>.
		/// _api;
		/// <para>
		/// Column name is <c>PropertyName</c> with underscore removed. Begin or
		/// end underscore is replaced with dollar sign.
		/// </para>
		/// </summary>
		[async_local, strict_result]
		protected static decimal? _DEC([CallerMemberName] string propertyNameN = "")
			=> HResultSetReader.DEC(PropertyNameN(propertyNameN));

		/// <summary>
		/// Underscore-prefix non-nullable version of <see cref="BOOL_N"/>.
		/// _api;
		/// <para>
		/// Column name is <c>PropertyName</c> with underscore removed. Begin or
		/// end underscore is replaced with dollar sign.
		/// </para>
		/// </summary>
		[async_local, strict_result]
		protected static bool? _BOOL([CallerMemberName] string propertyNameN = "")
			=> HResultSetReader.BOOL(PropertyNameN(propertyNameN));

		/// <summary>
		/// Underscore-prefix non-nullable version of <see cref="DT_N"/>.
		/// _api;
		/// <para>
		/// Column name is <c>PropertyName</c> with underscore removed. Begin or
		/// end underscore is replaced with dollar sign.
		/// <see cref="HResultSetReader.DT_N"/>
		/// </para>
		/// </summary>
		[async_local, strict_result]
		protected static DateTime? _DT([CallerMemberName] string propertyNameN = "")
			=> HResultSetReader.DT(PropertyNameN(propertyNameN));

		/// <summary>
		/// Underscore-prefix non-nullable version of <see cref="UTC_N"/>.
		/// _api;
		/// <para>
		/// Column name is <c>PropertyName</c> with underscore removed. Begin or
		/// end underscore is replaced with dollar sign.
		/// </para>
		/// </summary>
		[async_local, strict_result]
		protected static DateTime? _UTC([CallerMemberName] string propertyNameN = "")
			=> HResultSetReader.UTC(PropertyNameN(propertyNameN));

		/// <summary>
		/// Underscore-prefix non-nullable version of <see cref="GUID_N"/>.
		/// _api;
		/// <para>
		/// Column name is <c>PropertyName</c> with underscore removed. Begin or
		/// end underscore is replaced with dollar sign.
		/// </para>
		/// </summary>
		[async_local, strict_result]
		protected static Guid? _GUID([CallerMemberName] string propertyNameN = "")
			=> HResultSetReader.GUID(PropertyNameN(propertyNameN));

		/// <summary>
		/// Underscore-prefix non-nullable version of <see cref="BINARY_N"/>.
		/// _api;
		/// <para>
		/// Column name is <c>PropertyName</c> with underscore removed. Begin or
		/// end underscore is replaced with dollar sign.
		/// </para>
		/// </summary>
		[async_local, strict_result]
		protected static byte[] _BINARY([CallerMemberName] string propertyNameN = "")
			=> HResultSetReader.BINARY(PropertyNameN(propertyNameN));

		/// <summary>
		/// Versions of <see cref="VAL"/>, <see cref="STR"/>, <see cref="NS"/>,
		/// <see cref="INT"/>, <see cref="BIGINT"/>, <see cref="FP"/>,
		/// <see cref="DEC"/>, <see cref="BOOL"/>, <see cref="DT"/>,
		/// <see cref="UTC"/>, <see cref="GUID"/>, and <see cref="BINARY"/>,
		/// that return non-nullable output values instead of nullable values.
		/// _api;
		/// </summary>
		[async_local, strict_result]
		protected static T? _VAL_<T>(string columnName)
			where T : struct
			=> HResultSetReader.VAL<T>(columnName);

		/// <summary>
		/// The members from here to the end of the class take an explicit column name instead of
		/// the caller's member name, so no name mapping is applied. Each one forwards to the
		/// HResultSetReader method of the same type with the null-handling flag left at its
		/// default.
		/// </summary>
		[async_local, strict_result]
		protected static string _STR_(string columnName)
			=> HResultSetReader.STR(columnName);

		/// <summary>
		/// Unlike _STR_, this returns the text after HDbQuery.NormalizeStrValue.
		/// </summary>
		[async_local, strict_result]
		protected static string _NS_(string columnName)
			=> HResultSetReader.NS(columnName);

		/// <summary>
		/// The result is declared int? but is produced by the non-nullable INT path, so a value is
		/// always present on return; a NULL column fails inside the reader instead of yielding
		/// null.
		/// </summary>
		[async_local, strict_result]
		protected static int? _INT_(string columnName)
			=> HResultSetReader.INT(columnName);

		/// <summary>
		/// The declared long? is filled from the non-nullable BIGINT path, so a returned value is
		/// never null.
		/// </summary>
		[async_local, strict_result]
		protected static long? _BIGINT_(string columnName)
			=> HResultSetReader.BIGINT(columnName);

		/// <summary>
		/// The declared double? is filled from the non-nullable FP path, so a returned value is
		/// never null.
		/// </summary>
		[async_local, strict_result]
		protected static double? _FP_(string columnName)
			=> HResultSetReader.FP(columnName);

		/// <summary>
		/// The declared decimal? is filled from the non-nullable DEC path, so a returned value is
		/// never null.
		/// </summary>
		[async_local, strict_result]
		protected static decimal? _DEC_(string columnName)
			=> HResultSetReader.DEC(columnName);

		/// <summary>
		/// The declared bool? is filled from the non-nullable BOOL path, so a returned value is
		/// never null.
		/// </summary>
		[async_local, strict_result]
		protected static bool? _BOOL_(string columnName)
			=> HResultSetReader.BOOL(columnName);

		/// <summary>
		/// Returns the stored DateTime unchanged; no time-zone conversion is applied, unlike _UTC_.
		/// </summary>
		[async_local, strict_result]
		protected static DateTime? _DT_(string columnName)
			=> HResultSetReader.DT(columnName);

		/// <summary>
		/// Passes through DateTime.ToUniversalTime, so the result depends on the value's Kind. An
		/// Unspecified value is treated as local time; for example, 12:00 local at UTC+2 becomes
		/// 10:00.
		/// </summary>
		[async_local, strict_result]
		protected static DateTime? _UTC_(string columnName)
			=> HResultSetReader.UTC(columnName);

		/// <summary>
		/// The declared Guid? is filled from the non-nullable GUID path, so a returned value is
		/// never null.
		/// </summary>
		[async_local, strict_result]
		protected static Guid? _GUID_(string columnName)
			=> HResultSetReader.GUID(columnName);

		/// <summary>
		/// With the flag left false, a NULL column is handled by HDbQuery. If GET returns null
		/// anyway, the result is an empty array rather than null.
		/// </summary>
		[async_local, strict_result]
		protected static byte[] _BINARY_(string columnName)
			=> HResultSetReader.BINARY(columnName);
	}
}
