namespace TELRENEX
{
  /// <summary>
  /// Values of the "exclusive" argument of the circuit calls (UCircuit.Do/Do_A and the go/GO
  /// families): 0 runs beside anything, 1 is rejected while another exclusive operation is active
  /// at its level, 2 takes over an active operation (interception) and -1 (master) clears the
  /// explicit lock and may not meet an active operation.
  /// </summary>
  public static class ExclusiveMode
  {
    public const int NonExclusive = 0;
    public const int GenericExclusive = 1;
    public const int Interception = 2;
    public const int ExclusiveMaster = -1;
  }
}
