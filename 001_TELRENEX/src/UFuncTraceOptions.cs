using System;

namespace TELRENEX
{
  /// <summary>
  /// Trace options of a circuit call (UCircuit): Normal (also None) traces entry and nested calls,
  /// NoTrace keeps the call out of the debug console, TraceFuncExit also prints the exit line of
  /// an outer call.
  /// </summary>
  [Flags]
  public enum UFuncTraceOptions
  {
    None = 0,
    Normal = 0,
    NoTrace = 1,
    TraceFuncExit = 2,
  }
}

// Namespace that UCircuitExtraParams imports; its types are those of TELRENEX.
namespace AFXLIB { }
