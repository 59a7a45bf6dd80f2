/*
 * Pairs a trace option with an exclusive apartment level, built by the constructor, an implicit
 * conversion or the At and NoTraceAt factories.
 */
using AFXLIB;
using Microsoft.JSInterop;

#nullable disable warnings

namespace TELRENEX
{
    public struct UCircuitExtraParams
    {
        public UFuncTraceOptions TraceOptions { get; }
        public int ExclusiveApartmentLevel { get; }

        public UCircuitExtraParams(UFuncTraceOptions traceOptions, int exclusiveApartmentLevel = 0)
        {
            TraceOptions = traceOptions;
            ExclusiveApartmentLevel = exclusiveApartmentLevel;
        }

        /// <summary>
        /// Lets a bare UFuncTraceOptions value stand where these params are expected, with the
        /// level left at 0.
        /// </summary>
        public static implicit operator UCircuitExtraParams(UFuncTraceOptions traceOptions) => new UCircuitExtraParams(traceOptions);

        /// <summary>
        /// Sets the level and keeps Normal tracing.
        /// </summary>
        public static UCircuitExtraParams At(int exclusiveApartmentLevel)
            => new UCircuitExtraParams(exclusiveApartmentLevel: exclusiveApartmentLevel, traceOptions: UFuncTraceOptions.Normal);

        /// <summary>
        /// Sets the level with tracing set to NoTrace.
        /// </summary>
        public static UCircuitExtraParams NoTraceAt(int exclusiveApartmentLevel)
            => new UCircuitExtraParams(exclusiveApartmentLevel: exclusiveApartmentLevel, traceOptions: UFuncTraceOptions.NoTrace);

    } //- UCircuitExtraParams
}
