using Newtonsoft.Json;
using System.Collections.Concurrent;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Linq.Expressions;
using CommonHelpers.WASM;

namespace BookRegistry.Client
{
    #region Header: Utilities_for_JSON_HttpClient_ValidationAttribute

        #region (static class) NotNullInterpreter

        /// <summary>
        /// <para>It is intended to empower developer with ability to write more compact code for the most common and simple case.</para>
        /// </summary>
        internal static class NotNullInterpreter
        {
            /// <summary>
            /// Only suppresses nullability; it does no runtime check and can return null.
            /// </summary>
            [HStrictResult] public static T NN<T>(this T sourceInstance) where T : class => sourceInstance!;
            /// <summary>
            /// Throws InvalidOperationException when the value has none.
            /// </summary>
            [HStrictResult] public static T V<T>(this T? sourceNullableValue) where T : struct => sourceNullableValue!.Value;
        }

        #endregion

    #endregion // Header: Utilities_for_JSON_HttpClient_ValidationAttribute
}
