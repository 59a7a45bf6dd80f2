/*
 * Extension guards that turn a null reference or an empty nullable into a plain Exception and
 * otherwise pass the value through.
 */
using CommonHelpers.WASM;
using System;

namespace TELRENEX
{
    static internal class NotNullInterpreter_AFX
    {
        [HStrictResult]
        public static T NN<T>(this T sourceInstance)
            where T : class
        {
            if(sourceInstance == null)
            { throw new Exception(); }

            return sourceInstance;
        }

        [HStrictResult]
        public static T V<T>(this T? sourceNullableValue)
            where T : struct
        {
            // Used after UBreakdown.ReturnVal, which returns null for a caught exception; this
            // guard turns that null into a throw.
            if (!sourceNullableValue.HasValue)
            { throw new Exception(); }

            return sourceNullableValue.Value;
        }
    }
}
