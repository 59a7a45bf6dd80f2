/*
 * Argument guards that return the value unchanged, so they can wrap an assignment. On bad input
 * they throw an ArgumentException built by str_argcheck_errors.
 */
using System;
using System.Linq;


namespace bratalio {
		public static class str_argcheck {

			[returns_source] public static string NE(string value,string paramName) {
				if (System.String.IsNullOrEmpty(value)) { throw str_argcheck_errors.NONEMPTY_STRING_WAS_EXPECTED(paramName); }
				return value;
			}

			[returns_source] public static string NWS(string value,string paramName) {
				if (System.String.IsNullOrWhiteSpace(value)) { throw str_argcheck_errors.NONWS_STRING_WAS_EXPECTED(paramName); }
				return value;
			}

			/// <summary>
			/// Fails on a null array as well as on any null or empty element. An empty array
			/// passes, because Any finds nothing to reject.
			/// </summary>
			[returns_source] public static string[] NE_Array(string paramName,params string[] values) {
				if (values==null || values.Any(System.String.IsNullOrEmpty)) { throw str_argcheck_errors.LIST_OF_NONEMPTY_STRINGS_WAS_EXPECTED(paramName); }
				return values;
			}

			[returns_source] public static string[] NWS_Array(string paramName,params string[] values) {
				if (values==null || values.Any(System.String.IsNullOrWhiteSpace)) { throw str_argcheck_errors.LIST_OF_NONWS_STRINGS_WAS_EXPECTED(paramName); }
				return values;
			}
		}
}
