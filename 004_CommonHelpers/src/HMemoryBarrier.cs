using System.Threading;

namespace CommonHelpers
{
  /// <summary>
  /// Brackets a using block with full memory fences, one at entry and one at exit.
  /// </summary>
  [HSyncOnlyDisposable]
  public class HMemoryBarrier : HDisposable
  {
    static HMemoryBarrier()
    {
      CommonHelpers_Core.Access();
    }

    public HMemoryBarrier()
    {
      Thread.MemoryBarrier();
    }

    protected override void OnDispose(bool synchronous)
    {
      Thread.MemoryBarrier();
    }
  }
}
