using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace bratalio
{
  /// <summary>The pinning half of PinPtrAsync (PinPtr.cs holds the rest).</summary>
  public partial class PinPtrAsync
  {
    private GCHandle gcHandle;
    private readonly IntPtr pointer;

    /// <summary>Pins the object (e.g. an array of blittable items) until disposed.</summary>
    public PinPtrAsync(object obj)
    {
      gcHandle = GCHandle.Alloc(arg_check.NN(obj, nameof(obj)), GCHandleType.Pinned);
      pointer = gcHandle.AddrOfPinnedObject();
      ValidateDisposable();
    }
  }

  /// <summary>The pinning half of PinPtrSync (PinPtr.cs holds the rest).</summary>
  public partial class PinPtrSync
  {
    private GCHandle gcHandle;
    private readonly IntPtr pointer;

    /// <summary>Pins the object (e.g. an array of blittable items) until disposed.</summary>
    public PinPtrSync(object obj)
    {
      gcHandle = GCHandle.Alloc(arg_check.NN(obj, nameof(obj)), GCHandleType.Pinned);
      pointer = gcHandle.AddrOfPinnedObject();
      ValidateDisposable();
    }
  }

  /// <summary>Debug-build checks (System.Diagnostics.Debug).</summary>
  internal static class Dbg
  {
    [Conditional("DEBUG")]
    public static void Assert(bool condition) => Debug.Assert(condition);
  }
}
