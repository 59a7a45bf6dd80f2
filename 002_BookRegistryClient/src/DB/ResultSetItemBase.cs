/*
 * Base for result-set row types. It supplies static getters, named after T-SQL or CLR types, that
 * derived rows call in field and property initializers. Every getter here ignores its column or
 * property name and returns its type's default. So a backing field such as NDate = _DT() starts as
 * null, and INT() yields 0. Derived rows then expose non-nullable public properties that read
 * those nullable backing fields through the inherited Value and Get helpers.
 */
using System;

using Newtonsoft.Json;

namespace BookRegistry.Client.DB {
	using CommonHelpers.WASM;
	using System.Runtime.CompilerServices;

	public abstract class ResultSetItemBase: HPropertyNNBase {

		#region T-SQL value getters /for simplifieng of generated code/
		/// <summary>
		/// This group takes an explicit column name, as in _INT_("Temperature") or
		/// _UTC_("CreationDate") in the row classes, where a backing field is named differently
		/// from its column. The name never changes the returned null.
		/// </summary>
		protected static T? _VAL_<T>(string columnName) where T: struct => default;
		protected static string _STR_(string columnName) => null;
		protected static string _NS_(string columnName) => null;
		protected static int? _INT_(string columnName) => default;
		protected static long? _BIGINT_(string columnName) => default;
		protected static double? _FP_(string columnName) => default;
		protected static decimal? _DEC_(string columnName) => default;
		protected static bool? _BOOL_(string columnName) => default;
		protected static DateTime? _DT_(string columnName) => default;
		protected static DateTime? _UTC_(string columnName) => default;
		protected static Guid? _GUID_(string columnName) => default;
		protected static byte[] _BINARY_(string columnName) => null;
		#endregion

		#region property value getters
		/// <summary>
		/// This group takes the property name from CallerMemberName when no argument is passed.
		/// Nullable value types and reference types alike come back as null.
		/// </summary>
		protected static T? _VAL<T>([CallerMemberName] string propertyNameN = null) where T: struct => default;
		protected static string _STR([CallerMemberName] string propertyNameN = null) => null;
		protected static string _NS([CallerMemberName] string propertyNameN = null) => null;
		protected static int? _INT([CallerMemberName] string propertyNameN = null) => default;
		protected static long? _BIGINT([CallerMemberName] string propertyNameN = null) => default;
		protected static double? _FP([CallerMemberName] string propertyNameN = null) => default;
		protected static decimal? _DEC([CallerMemberName] string propertyNameN = null) => default;
		protected static bool? _BOOL([CallerMemberName] string propertyNameN = null) => default;
		protected static DateTime? _DT([CallerMemberName] string propertyNameN = null) => default;
		protected static DateTime? _UTC([CallerMemberName] string propertyNameN = null) => default;
		protected static Guid? _GUID([CallerMemberName] string propertyNameN = null) => default;
		protected static byte[] _BINARY([CallerMemberName] string propertyNameN = null) => null;
		#endregion

		// can be used only inside a ResultSetItem -------------
		protected static bool has_data => false;
		/// <summary>
		/// has_data is always false and no_data always true, so a branch on either one takes the
		/// same path.
		/// </summary>
		protected static bool no_data => true;

		#region property value getters with explicit property naming
		/// <summary>
		/// GET and VAL return default(T) whatever treatNullAsDefaultValue is: VAL&lt;int&gt;() is 0
		/// and GET&lt;string&gt;() is null.
		/// </summary>
		protected static T GET<T>(
			bool treatNullAsDefaultValue = false, [CallerMemberName] string propertyName = null
		) => default;

		protected static T VAL<T>(
			bool treatNullAsDefaultValue = false, [CallerMemberName] string propertyName = null
		) where T: struct => default;

		/// <summary>
		/// EXISTS always answers false, and IDX always returns -1.
		/// </summary>
		protected static bool EXISTS(
			[CallerMemberName] string propertyName = null
		) => false;

		protected static int IDX(
			[CallerMemberName] string propertyName = null
		) => -1;
		/// <summary>
		/// The treat-null flags do not alter results here: STR(true) still returns null, and
		/// BINARY(true) returns null rather than an array.
		/// </summary>
		protected static string STR(
			bool treatNullAsEmpty = false, [CallerMemberName] string propertyName = null
		) => null;
		protected static string NS(
			bool treatNullAsEmpty = false, [CallerMemberName] string propertyName = null
		) => null;
		/// <summary>
		/// INT, BIGINT, FP and DEC return zero and BOOL returns false. DT and UTC return
		/// default(DateTime), which is DateTime.MinValue.
		/// </summary>
		protected static int INT(
			bool treatNullAsZero = false, [CallerMemberName] string propertyName = null
		) => 0;
		protected static long BIGINT(
			bool treatNullAsZero = false, [CallerMemberName] string propertyName = null
		) => 0;
		protected static double FP
			(bool treatNullAsZero = false, [CallerMemberName] string propertyName = null
		) => 0;
		protected static decimal DEC(
			bool treatNullAsZero = false, [CallerMemberName] string propertyName = null
		) => decimal.Zero;
		protected static bool BOOL(
			bool treatNullAsFalse = false, [CallerMemberName] string propertyName = null
		) => false;
		protected static DateTime DT(
			bool treatNullAsDefaultValue = false, [CallerMemberName] string propertyName = null
		) => default;
		protected static DateTime UTC(
			bool treatNullAsDefaultValue = false, [CallerMemberName] string propertyName = null
		) => default;
		protected static Guid GUID(
			bool treatNullAsEmpty = false, [CallerMemberName] string propertyName = null
		) => default;
		protected static byte[] BINARY(
			bool treatNullAsEmpty = false, [CallerMemberName] string propertyName = null
		) => null;

		/// <summary>
		/// The _N variants keep null in their nullable return types. SelectBooks_Item and
		/// ServiceUser_Info use STR_N and INT_N as auto-property initializers, so those properties
		/// start as null.
		/// </summary>
		protected static T? VAL_N<T>([CallerMemberName] string propertyName = null) where T: struct => default;
		protected static string STR_N([CallerMemberName] string propertyName = null) => null;
		protected static string NS_N([CallerMemberName] string propertyName = null) => null;
		protected static int? INT_N([CallerMemberName] string propertyName = null) => default;
		protected static long? BIGINT_N([CallerMemberName] string propertyName = null) => default;
		protected static double? FP_N([CallerMemberName] string propertyName = null) => default;
		protected static decimal? DEC_N([CallerMemberName] string propertyName = null) => default;
		protected static bool? BOOL_N([CallerMemberName] string propertyName = null) => default;
		protected static DateTime? DT_N([CallerMemberName] string propertyName = null) => default;
		protected static DateTime? UTC_N([CallerMemberName] string propertyName = null) => default;
		protected static Guid? GUID_N([CallerMemberName] string propertyName = null) => default;
		protected static byte[] BINARY_N([CallerMemberName] string propertyName = null) => null;
		#endregion

	}
}
