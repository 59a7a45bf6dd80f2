/*
 * Base for stored-procedure output types. It supplies static getters, each keyed by an object
 * parameterSubst, that derived outputs can call in initializers. Every getter here ignores its
 * argument and returns its type's default, and P and N both return null. So passing P or N yields
 * null from the nullable and reference getters, zero from INT, BIGINT, FP and DEC, and false from
 * BOOL.
 */
namespace BookRegistry.Client.DB{
	using CommonHelpers.WASM;

    public abstract class SPOutputBase: HPropertyNNBase {

		#region parameter substitution getters
		/// <summary>
		/// The underscore group returns nullable or reference types and yields null for every one
		/// of them.
		/// </summary>
		protected static T? _VAL<T>(object parameterSubst) where T: struct => default;
		protected static string _STR(object parameterSubst) => null;
		protected static string _NS(object parameterSubst) => null;
		protected static int? _INT(object parameterSubst) => default;
		protected static long? _BIGINT(object parameterSubst) => default;
		protected static double? _FP(object parameterSubst) => default;
		protected static decimal? _DEC(object parameterSubst) => default;
		protected static bool? _BOOL(object parameterSubst) => default;
		protected static System.DateTime? _DT(object parameterSubst) => default;
		protected static System.DateTime? _UTC(object parameterSubst) => default;
		protected static System.Guid? _GUID(object parameterSubst) => default;
		protected static byte[] _BINARY(object parameterSubst) => null;
		#endregion

		#region property value getters
		/// <summary>Get value of parameter P</summary>
		protected static object P => null;
		/// <summary>Get value of parameter N</summary>
		protected static object N => null;

		/// <summary>
		/// GET and VAL return default(T) whatever the flag is, so VAL&lt;bool&gt;(P, true) is
		/// false.
		/// </summary>
		protected static T GET<T>(
			object parameterSubst, bool treatNullAsDefaultValue = false
		) => default;
		protected static T VAL<T>(
			object parameterSubst, bool treatNullAsDefaultValue = false
		) where T: struct => default;
		/// <summary>
		/// STR, NS and BINARY return null even when treatNullAsEmpty is true.
		/// </summary>
		protected static string STR(
			object parameterSubst, bool treatNullAsEmpty = false
		) => null;
		protected static string NS(
			object parameterSubst, bool treatNullAsEmpty = false
		) => null;
		/// <summary>
		/// The numeric getters return zero with or without treatNullAsZero: INT(N) is 0 and DEC(N)
		/// is decimal.Zero.
		/// </summary>
		protected static int INT(
			object parameterSubst, bool treatNullAsZero = false
		) => 0;
		protected static long BIGINT(
			object parameterSubst, bool treatNullAsZero = false
		) => 0;
		protected static double FP(
			object parameterSubst, bool treatNullAsZero = false
		) => 0;
		protected static decimal DEC
		(object parameterSubst, bool treatNullAsZero = false
		) => decimal.Zero;
		protected static bool BOOL(
			object parameterSubst, bool treatNullAsFalse = false
		) => false;
		/// <summary>
		/// DT and UTC return DateTime.MinValue regardless of the flag.
		/// </summary>
		protected static System.DateTime DT(
			object parameterSubst, bool treatNullAsDefaultValue = false
		) => default;
		protected static System.DateTime UTC(
			object parameterSubst, bool treatNullAsDefaultValue = false
		) => default;
		protected static System.Guid GUID(
			object parameterSubst, bool treatNullAsEmpty = false
		) => default;
		protected static byte[] BINARY(
			object parameterSubst, bool treatNullAsEmpty = false
		) => null;

		/// <summary>
		/// The _N variants never turn null into a default: each one returns null through its
		/// nullable or reference type.
		/// </summary>
		protected static T? VAL_N<T>(object parameterSubst) where T: struct => default;
		protected static string STR_N(object parameterSubst) => null;
		protected static string NS_N(object parameterSubst) => null;
		protected static int? INT_N(object parameterSubst) => default;
		protected static long? BIGINT_N(object parameterSubst) => default;
		protected static double? FP_N(object parameterSubst) => default;
		protected static decimal? DEC_N(object parameterSubst) => default;
		protected static bool? BOOL_N(object parameterSubst) => default;
		protected static System.DateTime? DT_N(object parameterSubst) => default;
		protected static System.DateTime? UTC_N(object parameterSubst) => default;
		protected static System.Guid? GUID_N(object parameterSubst) => default;
		protected static byte[] BINARY_N(object parameterSubst) => null;
		#endregion

	}

}
