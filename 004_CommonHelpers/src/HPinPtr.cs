/*
 * Pins an object in memory with a GCHandle so its address stays fixed for unmanaged code, and
 * exposes that address until disposal. Pointer and the implicit IntPtr conversion both throw once
 * the object is disposed.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace CommonHelpers
{
  /// <summary>
  /// Pointer obtained from a pinned object.
  /// </summary>
  public class HPinPtr : HDisposable
  {
    private GCHandle _Handle_;
    private IntPtr _Pointer_;

    public HPinPtr(object obj)
    {
      HArgChecking.VerifyNotNull(obj);

      _Handle_ = GCHandle.Alloc(obj, GCHandleType.Pinned);
      _Pointer_ = _Handle_.AddrOfPinnedObject();

      ValidateDisposable();
    }

    public static implicit operator IntPtr(HPinPtr pp)
    {
      HArgChecking.VerifyNotNull(pp);
      return pp.Pointer;
    }

    /// <exception cref="HObjectDisposedException">
    /// <see cref="HDisposable.IsDisposed"/> is <see langword="true"/>.
    /// </exception>
    public IntPtr Pointer
    {
      get
      {
        VerifyValidDisposable();
        return _Pointer_;
      }
    }

    protected override void OnDispose(bool synchronous)
    {
      // The fields are cleared before Free, so after disposal the object holds neither the handle
      // nor the old address, which stops being valid once the object is unpinned.
      var handle = _Handle_;

      _Handle_ = new GCHandle();
      _Pointer_ = IntPtr.Zero;

      handle.Free();
    }

    static HPinPtr()
    {
      CommonHelpers_Core.Access();
    }
  }
}
