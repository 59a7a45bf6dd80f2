/*
 * Provides a scope that issues a full memory fence when it is constructed and again in its
 * OnDispose override, so memory accesses cannot move across either point. The static constructor
 * first calls LorvoZo_Core.Access.
 */
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Runtime;

namespace LorvoZo
{
  [XHSyncOnlyDisposable]
  [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix", Justification = "To recognize derived types, the affix is more correct.")]
  [SuppressMessage("Microsoft.Naming", "CA1716", Justification = "Type can be derived.")]
  public class XHMemoryBarrier : XHDisposable
  {
    static XHMemoryBarrier()
    {
      LorvoZo_Core.Access();
    }

    public XHMemoryBarrier()
    {
      Thread.MemoryBarrier();
    }

    protected override void OnDispose(bool synchronous)
    {
      Thread.MemoryBarrier();
    }
  }
}
