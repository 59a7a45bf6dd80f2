/*
 * Reads typed column values from the record exposed by HRSMetaData.CurrentRecord and converts
 * database nulls according to one of three getter families. In HResultSetReader, every typed
 * getter ends in GET<T>, which finds the column by name through IDX, unboxes the value and decides
 * whether a null becomes a default or an InvalidCastException. The plain getters throw on null
 * unless a flag asks for a default. The _N getters return null both for null cells and for columns
 * absent from the record, and the underscore getters return null for null cells but still need the
 * column to exist. HResultSetItemBase gives derived row types the same getters, mostly passed to
 * hPropView, with the column name defaulting to the calling property's name.
 */
using System;
using System.Runtime.CompilerServices;

namespace CommonHelpers
{
	/// <summary>
	///  Usage example: HResultSetReader.GET&lt;T&gt; (column-name)
	///  or HResultSetReader.STR (column-name), etc.
	/// </summary>
	[HDbOrmType]
	public class HResultSetReader
	{
		/// <summary>
		/// Core conversion behind every getter in this class. The value is fetched by ordinal from
		/// HRSMetaData.CurrentRecord, so a current record must exist when this runs, and the
		/// ordinal is looked up again on every call.
		/// </summary>
		[HAsyncStatic, HOptionalResult]
		public static T GET<T>(string fieldName, bool treatNullAsDefaultValue = false)
		{
			object value = HRSMetaData.CurrentRecord.GetValue(IDX(fieldName));
			// Both a plain null and DBNull.Value count as a database null, so callers never
			// receive DBNull itself.
			if (value == null || value == DBNull.Value)
			{
				// default(T) == null holds for reference types such as string or byte[] and for
				// Nullable<T>, so those always come back as null, while a non-nullable struct
				// falls back to its default only when the flag is set. Example: GET<int>("Age") on
				// a null cell throws, GET<int>("Age", true) returns 0, and GET<int?>("Age")
				// returns null.
				if (treatNullAsDefaultValue || default(T) == null)
					return default;
				// The message names the column so a failing mapping can be traced to its field.
				throw new InvalidCastException("Column '" + fieldName + "' holds a null value.");
			}
			// This is an unboxing or reference cast, not a conversion: the stored type must match
			// T exactly (or T's underlying type when T is Nullable), so a boxed int read as long,
			// or an int read as string, throws InvalidCastException.
			return (T)value;
		}

		/// <summary>
		/// Same as GET&lt;T&gt; but restricted to value types.
		/// </summary>
		[HAsyncStatic, HOptionalResult]
		public static T VAL<T>(string fieldName, bool treatNullAsDefaultValue = false) where T : struct
		=> GET<T>(fieldName, treatNullAsDefaultValue);

		/// <summary>
		/// Scans every column name of the current record, comparing ordinally and ignoring case.
		/// Unlike the other getters it tolerates a missing current record and returns false.
		/// </summary>
		[HAsyncStatic]
		public static bool EXISTS(string fieldName)
		{
			var record = HRSMetaData.CurrentRecord;
			if (record == null)
				return false;

			for (int i = 0; i < record.FieldCount; i++)
				if (string.Equals(record.GetName(i), fieldName, StringComparison.OrdinalIgnoreCase))
					return true;

			return false;
		}

		/// <summary>
		/// Resolving an unknown name is left to the record's GetOrdinal, so getters that must
		/// tolerate absent columns call EXISTS first, as the _N getters do.
		/// </summary>
		[HAsyncStatic, HStrictResult]
		public static int IDX(string fieldName) => HRSMetaData.CurrentRecord.GetOrdinal(fieldName);

		/// <summary>
		/// GET&lt;string&gt; already returns null for a null cell because string is a reference
		/// type, so the flag only chooses between null and "" afterwards. Example: a NULL cell
		/// gives null, or "" with treatNullAsEmpty, and a non-string column throws in the cast
		/// inside GET.
		/// </summary>
		[HAsyncStatic, HStrictResult]
		public static string STR(string fieldName, bool treatNullAsEmpty = false)
		=> GET<string>(fieldName) ?? (treatNullAsEmpty ? string.Empty : null);

		[HAsyncStatic, HStrictResult]
		public static string NS(string fieldName, bool treatNullAsEmpty = false)
		=> STR(fieldName, treatNullAsEmpty);

		/// <summary>
		/// treatNullAsZero maps a null cell to 0; without it a null throws, and the cell must hold
		/// a boxed int, not another integer width.
		/// </summary>
		[HAsyncStatic, HStrictResult]
		public static int INT(string fieldName, bool treatNullAsZero = false)
		=> VAL<int>(fieldName, treatNullAsZero);

		/// <summary>
		/// Requires a boxed long; an int column throws rather than widening.
		/// </summary>
		[HAsyncStatic, HStrictResult]
		public static long BIGINT(string fieldName, bool treatNullAsZero = false)
		=> VAL<long>(fieldName, treatNullAsZero);

		/// <summary>
		/// Requires a boxed double; a float column throws in the cast.
		/// </summary>
		[HAsyncStatic, HStrictResult]
		public static double FP(string fieldName, bool treatNullAsZero = false)
		=> VAL<double>(fieldName, treatNullAsZero);

		[HAsyncStatic, HStrictResult]
		public static decimal DEC(string fieldName, bool treatNullAsZero = false)
		=> VAL<decimal>(fieldName, treatNullAsZero);

		[HAsyncStatic, HStrictResult]
		public static bool BOOL(string fieldName, bool treatNullAsFalse = false)
		=> VAL<bool>(fieldName, treatNullAsFalse);

		/// <summary>
		/// Has no null flag, so a null date always throws instead of yielding DateTime.MinValue.
		/// </summary>
		[HAsyncStatic, HStrictResult]
		public static DateTime DT(string fieldName)
		=> VAL<DateTime>(fieldName);

		/// <summary>
		/// ToUniversalTime treats a value whose Kind is Unspecified as local time, so the result
		/// depends on the machine's time zone unless the stored value carries a Kind.
		/// </summary>
		[HAsyncStatic, HStrictResult]
		public static DateTime UTC(string fieldName)
		=> DT(fieldName).ToUniversalTime();

		/// <summary>
		/// With treatNullAsEmpty a null cell becomes Guid.Empty, the default Guid.
		/// </summary>
		[HAsyncStatic, HStrictResult]
		public static Guid GUID(string fieldName, bool treatNullAsEmpty = false)
		=> VAL<Guid>(fieldName, treatNullAsEmpty);

		/// <summary>
		/// Follows the STR pattern: GET gives null for a null cell and the flag substitutes a
		/// shared empty array.
		/// </summary>
		[HAsyncStatic, HStrictResult]
		public static byte[] BINARY(string fieldName, bool treatNullAsEmpty = false)
		=> GET<byte[]>(fieldName) ?? (treatNullAsEmpty ? Array.Empty<byte>() : null);


		/** Nullables **/

		[HAsyncStatic, HOptionalResult]
		public static T? VAL_N<T>(string fieldName) where T : struct
		=> EXISTS(fieldName) ? GET<T?>(fieldName, true) : null;

		/// <summary>
		/// The _N family, starting with VAL_N above, returns null when EXISTS finds no such column
		/// or no current record, and otherwise reads with the null flag set, so neither a null cell
		/// nor an absent column throws. The name is resolved twice, once by EXISTS and once by IDX.
		/// </summary>
		[HAsyncStatic, HOptionalResult]
		public static string STR_N(string fieldName)
		=> EXISTS(fieldName) ? GET<string>(fieldName, true) : null;

		[HAsyncStatic, HOptionalResult]
		public static string NS_N(string fieldName)
		=> STR_N(fieldName);

		/// <summary>
		/// Example: an absent column or a NULL cell both give null, and a cell holding 5 gives 5.
		/// </summary>
		[HAsyncStatic]
		public static int? INT_N(string fieldName)
		=> VAL_N<int>(fieldName);

		[HAsyncStatic]
		public static long? BIGINT_N(string fieldName)
		=> VAL_N<long>(fieldName);

		[HAsyncStatic]
		public static double? FP_N(string fieldName)
		=> VAL_N<double>(fieldName);

		[HAsyncStatic]
		public static decimal? DEC_N(string fieldName)
		=> VAL_N<decimal>(fieldName);

		[HAsyncStatic]
		public static bool? BOOL_N(string fieldName)
		=> VAL_N<bool>(fieldName);

		[HAsyncStatic]
		public static DateTime? DT_N(string fieldName)
		=> VAL_N<DateTime>(fieldName);

		/// <summary>
		/// The null-conditional call keeps a missing or null date as null and converts only real
		/// values.
		/// </summary>
		[HAsyncStatic]
		public static DateTime? UTC_N(string fieldName)
		=> DT_N(fieldName)?.ToUniversalTime();

		[HAsyncStatic]
		public static Guid? GUID_N(string fieldName)
		=> VAL_N<Guid>(fieldName);

		/// <summary>
		/// Returns null, not an empty array, for both an absent column and a null cell.
		/// </summary>
		[HAsyncStatic, HOptionalResult]
		public static byte[] BINARY_N(string fieldName)
		=> EXISTS(fieldName) ? GET<byte[]>(fieldName, true) : null;


		/** strict nullables **/

		[HAsyncStatic, HStrictResult]
		public static T? _VAL<T>(string fieldName) where T : struct
		=> GET<T?>(fieldName, true);

		/// <summary>
		/// The underscore family, starting with _VAL above, skips EXISTS: a null cell gives null,
		/// but the read goes straight through IDX, so the column must be present and its absence is
		/// not masked as null.
		/// </summary>
		[HAsyncStatic, HStrictResult]
		public static string _STR(string fieldName)
		=> GET<string>(fieldName, true);

		[HAsyncStatic, HStrictResult]
		public static string _NS(string fieldName)
		=> _STR(fieldName);

		[HAsyncStatic, HStrictResult]
		public static int? _INT(string fieldName)
		=> _VAL<int>(fieldName);

		[HAsyncStatic, HStrictResult]
		public static long? _BIGINT(string fieldName)
		=> _VAL<long>(fieldName);

		[HAsyncStatic, HStrictResult]
		public static double? _FP(string fieldName)
		=> _VAL<double>(fieldName);

		[HAsyncStatic, HStrictResult]
		public static decimal? _DEC(string fieldName)
		=> _VAL<decimal>(fieldName);

		[HAsyncStatic, HStrictResult]
		public static bool? _BOOL(string fieldName)
		=> _VAL<bool>(fieldName);

		[HAsyncStatic, HStrictResult]
		public static DateTime? _DT(string fieldName)
		=> _VAL<DateTime>(fieldName);

		[HAsyncStatic, HStrictResult]
		public static DateTime? _UTC(string fieldName)
		=> _DT(fieldName)?.ToUniversalTime();

		[HAsyncStatic, HStrictResult]
		public static Guid? _GUID(string fieldName)
		=> _VAL<Guid>(fieldName);

		/// <summary>
		/// Returns null for a null cell; no empty-array substitution is offered here.
		/// </summary>
		[HAsyncStatic, HStrictResult]
		public static byte[] _BINARY(string fieldName)
		=> GET<byte[]>(fieldName, true);
	}

	/// <summary>
	/// Base for row types whose properties read their own columns. Most getters come in three
	/// shapes: an explicit column name with an optional null flag, a parameterless form that
	/// receives the calling property's name through CallerMemberName, and a flag-first form that
	/// also takes that name. The read is passed to hPropView as a deferred lambda together with the
	/// name.
	/// </summary>
	[HDbOrmType]
	public abstract class HResultSetItemBase : HPropertyNNBase
	{
		/** properties **/

		[HAsyncStatic]
		protected static bool has_data => HResultSetReader.EXISTS(HRSMetaData.HAS_DATA_COLUMN_NAME);

		/// <summary>
		/// has_data and no_data test only whether the marker columns named in HRSMetaData are
		/// present, not their values, and both are false when there is no current record.
		/// </summary>
		[HAsyncStatic]
		protected static bool no_data => HResultSetReader.EXISTS(HRSMetaData.NO_DATA_COLUMN_NAME);


		/** getter methods using HResultSetReader **/

		[HAsyncStatic, HStrictResult, HOptionalResult]
		protected static T GET<T>(string columnName, bool treatNullAsDefaultValue = false)
		=> hPropView( () => HResultSetReader.GET<T>(columnName,  treatNullAsDefaultValue), columnName);


		/// <summary>
		/// A single string argument binds to this overload rather than the columnName one, because
		/// every parameter then has an argument; the string is used as the column name either way.
		/// With no argument the compiler supplies the calling member's name.
		/// </summary>
		[HAsyncStatic, HStrictResult, HOptionalResult]
		protected static T GET<T>([CallerMemberName] string propertyName = null)
		=> hPropView( () => HResultSetReader.GET<T>(propertyName), propertyName);
		/// <summary>
		/// The flag comes first so the property name can still be filled in by CallerMemberName;
		/// e.g. inside a property Age, GET&lt;int&gt;(true) reads column "Age" and turns a null
		/// into 0.
		/// </summary>
		[HAsyncStatic, HStrictResult, HOptionalResult]
		protected static T GET<T>(bool treatNullAsDefaultValue, [CallerMemberName] string propertyName = null)
		=> hPropView( () => HResultSetReader.GET<T>(propertyName, treatNullAsDefaultValue), propertyName);

		[HAsyncStatic, HStrictResult, HOptionalResult]
		protected static T VAL<T>(string columnName, bool treatNullAsDefaultValue = false) where T : struct
		=> hPropView( () => HResultSetReader.VAL<T>(columnName, treatNullAsDefaultValue), columnName);

		[HAsyncStatic, HStrictResult, HOptionalResult]
		protected static T VAL<T>([CallerMemberName] string propertyName = null) where T : struct
		=> hPropView( () => HResultSetReader.VAL<T>(propertyName), propertyName);

		[HAsyncStatic, HStrictResult, HOptionalResult]
		protected static T VAL<T>(bool treatNullAsDefaultValue, [CallerMemberName] string propertyName = null) where T : struct
		=> hPropView( () => HResultSetReader.VAL<T>(propertyName, treatNullAsDefaultValue), propertyName);

		/// <summary>
		/// Not passed to hPropView; with no argument it asks whether a column named after the
		/// calling property exists.
		/// </summary>
		[HAsyncStatic]
		protected static bool EXISTS([CallerMemberName] string propertyName = null)
		=> HResultSetReader.EXISTS(propertyName);

		[HAsyncStatic, HStrictResult]
		protected static int IDX([CallerMemberName] string propertyName = null)
		=> hPropView( () => HResultSetReader.IDX(propertyName), propertyName);

		/// <summary>
		/// STR, NS, INT, BIGINT, FP, DEC, BOOL, GUID and BINARY each repeat the three-shape pattern
		/// and keep the null rules of the matching HResultSetReader getter.
		/// </summary>
		[HAsyncStatic, HStrictResult]
		protected static string STR(string columnName, bool treatNullAsEmpty = false)
		=> hPropView( () => HResultSetReader.STR(columnName, treatNullAsEmpty), columnName);

		[HAsyncStatic, HStrictResult]
		protected static string STR([CallerMemberName] string propertyName = null)
		=> hPropView( () => HResultSetReader.STR(propertyName), propertyName);

		[HAsyncStatic, HStrictResult]
		protected static string STR(bool treatNullAsEmpty, [CallerMemberName] string propertyName = null)
		=> hPropView( () => HResultSetReader.STR(propertyName, treatNullAsEmpty), propertyName);

		[HAsyncStatic, HStrictResult]
		protected static string NS(string columnName, bool treatNullAsEmpty = false)
		=> hPropView( () => HResultSetReader.NS(columnName, treatNullAsEmpty), columnName);

		[HAsyncStatic, HStrictResult]
		protected static string NS([CallerMemberName] string propertyName = null)
		=> hPropView( () => HResultSetReader.NS(propertyName), propertyName);

		[HAsyncStatic, HStrictResult]
		protected static string NS(bool treatNullAsEmpty, [CallerMemberName] string propertyName = null)
		=> hPropView( () => HResultSetReader.NS(propertyName, treatNullAsEmpty), propertyName);

		[HAsyncStatic, HStrictResult]
		protected static int INT(string columnName, bool treatNullAsZero = false)
		=> hPropView( () => HResultSetReader.INT(columnName, treatNullAsZero), columnName);

		[HAsyncStatic, HStrictResult]
		protected static int INT([CallerMemberName] string propertyName = null)
		=> hPropView( () => HResultSetReader.INT(propertyName), propertyName);

		[HAsyncStatic, HStrictResult]
		protected static int INT(bool treatNullAsZero, [CallerMemberName] string propertyName = null)
		=> hPropView( () => HResultSetReader.INT(propertyName, treatNullAsZero), propertyName);

		[HAsyncStatic, HStrictResult]
		protected static long BIGINT(string columnName, bool treatNullAsZero = false)
		=> hPropView( () => HResultSetReader.BIGINT(columnName, treatNullAsZero), columnName);

		[HAsyncStatic, HStrictResult]
		protected static long BIGINT([CallerMemberName] string propertyName = null)
		=> hPropView( () => HResultSetReader.BIGINT(propertyName), propertyName);

		[HAsyncStatic, HStrictResult]
		protected static long BIGINT(bool treatNullAsZero, [CallerMemberName] string propertyName = null)
		=> hPropView( () => HResultSetReader.BIGINT(propertyName, treatNullAsZero), propertyName);

		[HAsyncStatic, HStrictResult]
		protected static double FP(string columnName, bool treatNullAsZero = false)
		=> hPropView( () => HResultSetReader.FP(columnName, treatNullAsZero), columnName);

		[HAsyncStatic, HStrictResult]
		protected static double FP([CallerMemberName] string propertyName = null)
		=> hPropView( () => HResultSetReader.FP(propertyName), propertyName);

		[HAsyncStatic, HStrictResult]
		protected static double FP(bool treatNullAsZero, [CallerMemberName] string propertyName = null)
		=> hPropView( () => HResultSetReader.FP(propertyName, treatNullAsZero), propertyName);

		[HAsyncStatic, HStrictResult]
		protected static decimal DEC(string columnName, bool treatNullAsZero = false)
		=> hPropView( () => HResultSetReader.DEC(columnName, treatNullAsZero), columnName);

		[HAsyncStatic, HStrictResult]
		protected static decimal DEC([CallerMemberName] string propertyName = null)
		=> hPropView( () => HResultSetReader.DEC(propertyName), propertyName);

		[HAsyncStatic, HStrictResult]
		protected static decimal DEC(bool treatNullAsZero, [CallerMemberName] string propertyName = null)
		=> hPropView( () => HResultSetReader.DEC(propertyName, treatNullAsZero), propertyName);

		[HAsyncStatic, HStrictResult]
		protected static bool BOOL(string columnName, bool treatNullAsFalse = false)
		=> hPropView( () => HResultSetReader.BOOL(columnName, treatNullAsFalse), columnName);

		[HAsyncStatic, HStrictResult]
		protected static bool BOOL([CallerMemberName] string propertyName = null)
		=> hPropView( () => HResultSetReader.BOOL(propertyName), propertyName);

		[HAsyncStatic, HStrictResult]
		protected static bool BOOL(bool treatNullAsFalse, [CallerMemberName] string propertyName = null)
		=> hPropView( () => HResultSetReader.BOOL(propertyName, treatNullAsFalse), propertyName);

		/// <summary>
		/// DT and UTC exist only in the property-name form and carry no null flag, so the date
		/// column must share the property's name and a null date throws.
		/// </summary>
		[HAsyncStatic, HStrictResult]
		protected static DateTime DT([CallerMemberName] string propertyName = null)
		=> hPropView( () => HResultSetReader.DT(propertyName), propertyName);

		[HAsyncStatic, HStrictResult]
		protected static DateTime UTC([CallerMemberName] string propertyName = null)
		=> hPropView( () => HResultSetReader.UTC(propertyName), propertyName);

		[HAsyncStatic, HStrictResult]
		protected static Guid GUID(string columnName, bool treatNullAsEmpty = false)
		=> hPropView( () => HResultSetReader.GUID(columnName, treatNullAsEmpty), columnName);

		[HAsyncStatic, HStrictResult]
		protected static Guid GUID([CallerMemberName] string propertyName = null)
		=> hPropView( () => HResultSetReader.GUID(propertyName), propertyName);

		[HAsyncStatic, HStrictResult]
		protected static Guid GUID(bool treatNullAsEmpty, [CallerMemberName] string propertyName = null)
		=> hPropView( () => HResultSetReader.GUID(propertyName, treatNullAsEmpty), propertyName);

		[HAsyncStatic, HStrictResult]
		protected static byte[] BINARY(string columnName, bool treatNullAsEmpty = false)
		=> hPropView( () => HResultSetReader.BINARY(columnName, treatNullAsEmpty), columnName); 

		[HAsyncStatic, HStrictResult]
		protected static byte[] BINARY([CallerMemberName] string propertyName = null)
		=> hPropView( () => HResultSetReader.BINARY(propertyName), propertyName); 
		[HAsyncStatic, HStrictResult]
		protected static byte[] BINARY(bool treatNullAsEmpty, [CallerMemberName] string propertyName = null)
		=> hPropView( () => HResultSetReader.BINARY(propertyName, treatNullAsEmpty), propertyName); 


        /** Nullables **/
        //  Tag: "VAL_N"

		[HAsyncStatic]
		protected static T? VAL_N<T>([CallerMemberName] string propertyName = null) where T : struct
		=> hPropView( () => HResultSetReader.VAL_N<T>(propertyName), propertyName);

		/// <summary>
		/// The _N forms, like VAL_N above, exist only with the property name and return null for an
		/// absent column as well as for a null cell.
		/// </summary>
		[HAsyncStatic, HOptionalResult]
		protected static string STR_N([CallerMemberName] string propertyName = null)
		=> hPropView( () => HResultSetReader.STR_N(propertyName), propertyName);

		[HAsyncStatic, HOptionalResult]
		protected static string NS_N([CallerMemberName] string propertyName = null)
		=> hPropView( () => HResultSetReader.NS_N(propertyName), propertyName);

		[HAsyncStatic]
		protected static int? INT_N([CallerMemberName] string propertyName = null)
		=> hPropView( () => HResultSetReader.INT_N(propertyName), propertyName);
		[HAsyncStatic]
		protected static long? BIGINT_N([CallerMemberName] string propertyName = null)
		=> hPropView( () => HResultSetReader.BIGINT_N(propertyName), propertyName);
		[HAsyncStatic]
		protected static double? FP_N([CallerMemberName] string propertyName = null)
		=> hPropView( () => HResultSetReader.FP_N(propertyName), propertyName);
		[HAsyncStatic]
		protected static decimal? DEC_N([CallerMemberName] string propertyName = null)
		=> hPropView( () => HResultSetReader.DEC_N(propertyName), propertyName);
		[HAsyncStatic]
		protected static bool? BOOL_N([CallerMemberName] string propertyName = null)
		=> hPropView( () => HResultSetReader.BOOL_N(propertyName), propertyName);
		[HAsyncStatic]
		protected static DateTime? DT_N([CallerMemberName] string propertyName = null)
		=> hPropView( () => HResultSetReader.DT_N(propertyName), propertyName);
		[HAsyncStatic]
		protected static DateTime? UTC_N([CallerMemberName] string propertyName = null)
		=> hPropView( () => HResultSetReader.UTC_N(propertyName), propertyName);
		[HAsyncStatic]
		protected static Guid? GUID_N([CallerMemberName] string propertyName = null)
		=> hPropView( () => HResultSetReader.GUID_N(propertyName), propertyName);

		[HAsyncStatic, HOptionalResult]
		protected static byte[] BINARY_N([CallerMemberName] string propertyName = null)
		=> hPropView( () => HResultSetReader.BINARY_N(propertyName), propertyName);

        /** strict nullables **/
        //   Tag: "VAL_";  (short nulls variant)

		// property-name variant

		[HAsyncStatic, HStrictResult]
		protected static T? _VAL<T>([CallerMemberName] string propertyNameN = null) where T : struct
		=> hPropView( () => HResultSetReader._VAL<T>(propertyNameN), propertyNameN);

		/// <summary>
		/// Property-name forms of the underscore family: a null cell gives null, but the column
		/// named after the property must exist.
		/// </summary>
		[HAsyncStatic, HStrictResult]
		protected static string _STR([CallerMemberName] string propertyNameN = null)
		=> hPropView( () => HResultSetReader._STR(propertyNameN), propertyNameN);

		[HAsyncStatic, HStrictResult]
		protected static string _NS([CallerMemberName] string propertyNameN = null)
		=> hPropView( () => HResultSetReader._NS(propertyNameN), propertyNameN);

		[HAsyncStatic, HStrictResult]
		protected static int? _INT([CallerMemberName] string propertyNameN = null)
		=> hPropView( () => HResultSetReader._INT(propertyNameN), propertyNameN);

		[HAsyncStatic, HStrictResult]
		protected static long? _BIGINT([CallerMemberName] string propertyNameN = null)
		=> hPropView( () => HResultSetReader._BIGINT(propertyNameN), propertyNameN);

		[HAsyncStatic, HStrictResult]
		protected static double? _FP([CallerMemberName] string propertyNameN = null)
		=> hPropView( () => HResultSetReader._FP(propertyNameN), propertyNameN);

		[HAsyncStatic, HStrictResult]
		protected static decimal? _DEC([CallerMemberName] string propertyNameN = null)
		=> hPropView( () => HResultSetReader._DEC(propertyNameN), propertyNameN);

		[HAsyncStatic, HStrictResult]
		protected static bool? _BOOL([CallerMemberName] string propertyNameN = null)
		=> hPropView( () => HResultSetReader._BOOL(propertyNameN), propertyNameN);

		[HAsyncStatic, HStrictResult]
		protected static DateTime? _DT([CallerMemberName] string propertyNameN = null)
		=> hPropView( () => HResultSetReader._DT(propertyNameN), propertyNameN);

		[HAsyncStatic, HStrictResult]
		protected static DateTime? _UTC([CallerMemberName] string propertyNameN = null)
		=> hPropView( () => HResultSetReader._UTC(propertyNameN), propertyNameN);

		[HAsyncStatic, HStrictResult]
		protected static Guid? _GUID([CallerMemberName] string propertyNameN = null)
		=> hPropView( () => HResultSetReader._GUID(propertyNameN), propertyNameN);


		[HAsyncStatic, HStrictResult]
		protected static byte[] _BINARY([CallerMemberName] string propertyNameN = null)
		=> hPropView( () => HResultSetReader._BINARY(propertyNameN), propertyNameN);



		// fixed column name variant


		[HAsyncStatic, HStrictResult]
		protected static T? _VAL_<T>(string columnName) where T : struct
		=> HResultSetReader._VAL<T>(columnName);

		/// <summary>
		/// The trailing-underscore forms, starting with _VAL_ above, take an explicit column name
		/// and call HResultSetReader directly, without hPropView.
		/// </summary>
		[HAsyncStatic, HStrictResult]
		protected static string _STR_(string columnName)
		=> HResultSetReader._STR(columnName);

		[HAsyncStatic, HStrictResult]
		protected static string _NS_(string columnName)
		=> HResultSetReader._NS(columnName);

		[HAsyncStatic, HStrictResult]
		protected static int? _INT_(string columnName)
		=> HResultSetReader._INT(columnName);

		[HAsyncStatic, HStrictResult]
		protected static long? _BIGINT_(string columnName)
		=> HResultSetReader._BIGINT(columnName);

		[HAsyncStatic, HStrictResult]
		protected static double? _FP_(string columnName)
		=> HResultSetReader._FP(columnName);

		[HAsyncStatic, HStrictResult]
		protected static decimal? _DEC_(string columnName)
		=> HResultSetReader._DEC(columnName);

		[HAsyncStatic, HStrictResult]
		protected static bool? _BOOL_(string columnName)
		=> HResultSetReader._BOOL(columnName);

		[HAsyncStatic, HStrictResult]
		protected static DateTime? _DT_(string columnName)
		=> HResultSetReader._DT(columnName);

		[HAsyncStatic, HStrictResult]
		protected static DateTime? _UTC_(string columnName)
		=> HResultSetReader._UTC(columnName);

		[HAsyncStatic, HStrictResult]
		protected static Guid? _GUID_(string columnName)
		=> HResultSetReader._GUID(columnName);

		[HAsyncStatic, HStrictResult]
		protected static byte[] _BINARY_(string columnName)
		=> HResultSetReader._BINARY(columnName);
	}
}
