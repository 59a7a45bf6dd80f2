/*
 * Bundles the trace options and exclusive apartment level that circuit-breaker calls take, and
 * checks the level once in the constructor. The static factories and the implicit conversion from
 * UFuncTraceOptions all go through that constructor.
 */
using System;
using System.Diagnostics;

namespace TELRENEX;

public struct UCircuitExtraParams
{
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  private readonly UFuncTraceOptions _traceOptions;
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  private readonly int _exclusiveApartmentLevel;

  public readonly UFuncTraceOptions TraceOptions => _traceOptions;
  public readonly int ExclusiveApartmentLevel => _exclusiveApartmentLevel;

  /// <summary>
  /// A null traceOptions is replaced with a fresh instance. The level must lie in
  /// 0..MAX_APARTMENTS-1, or ArgumentOutOfRangeException is thrown. default(UCircuitExtraParams)
  /// skips this constructor, so it leaves TraceOptions null and the level at 0.
  /// </summary>
  public UCircuitExtraParams(UFuncTraceOptions traceOptions, int exclusiveApartmentLevel = 0)
  {
    _traceOptions = traceOptions ?? new UFuncTraceOptions();
    _exclusiveApartmentLevel = exclusiveApartmentLevel;
    if (_exclusiveApartmentLevel < 0 || _exclusiveApartmentLevel >= UCircuitBreaker.MAX_APARTMENTS)
      throw new ArgumentOutOfRangeException(nameof(exclusiveApartmentLevel));
  }

  public static implicit operator UCircuitExtraParams(UFuncTraceOptions traceOptions)
  {
    return new UCircuitExtraParams(traceOptions);
  }

  public static UCircuitExtraParams At(int exclusiveApartmentLevel)
  {
    return new UCircuitExtraParams(default(UFuncTraceOptions), exclusiveApartmentLevel);
  }

  public static UCircuitExtraParams NoTraceAt(int exclusiveApartmentLevel)
  {
    return new UCircuitExtraParams(new UFuncTraceOptions { TraceFlags = UFuncTraceFlags.NoConsoleTracing }, exclusiveApartmentLevel);
  }
}
