using System;

namespace CommonHelpers
{
  // Markers that document how a member is to be used. They have no behavior of their own.

  /// <summary>Accessed through the Interlocked class only.</summary>
  public class HInterlockedAccessAttribute : Attribute { }

  /// <summary>Accessed with volatile reads and writes.</summary>
  public class HVolatileAccessAttribute : Attribute { }

  /// <summary>Safe to use from several threads at once.</summary>
  public class HThreadSafeAttribute : Attribute { }

  /// <summary>Holds one value per thread.</summary>
  public class HThreadStaticAttribute : Attribute
  {
    public HThreadStaticAttribute() : this(true, false) { }
    public HThreadStaticAttribute(bool isStatic, bool isInstance) { IsStatic = isStatic; IsInstance = isInstance; }

    public bool IsStatic { get; }
    public bool IsInstance { get; }
  }

  /// <summary>Works without locks.</summary>
  public class HLockFreeAttribute : Attribute { }

  /// <summary>Relies on a memory barrier.</summary>
  public class HMemoryBarrierAttribute : Attribute { }

  /// <summary>To be used from the main thread only.</summary>
  public class HMainThreadOnlyAttribute : Attribute { }

  /// <summary>To be set from the main thread only.</summary>
  public class HSetInMainThreadOnlyAttribute : Attribute { }
}
