/*
 * Declares marker attributes with no members, to tag classes, constructors, methods, properties or
 * parameters with threading and locking expectations. These cover lock requirements, main-thread
 * rules, lock-free or unlocked code, volatile access and memory barriers. They hold no state, and
 * nothing here reads them or enforces what they say. XHInterlocked uses XHVolatileAccess on its
 * ref parameters.
 */
using System;

namespace LorvoZo
{
// 17-07-2012     // 20-07-2012     // 22-07-2012     // 23-07-2012     // 24-07-2012     // 12-08-2013
// 06-08-2014
#region Attributes

   // 17-07-2011
[AttributeUsage( AttributeTargets.Method | AttributeTargets.Property )]
public class XHSynchronizedObjectAttribute : Attribute
{
} // XHSynchronizedObjectAttribute class


/// <summary>
/// AttributeUsage limits this marker to constructors, methods and properties; placing it anywhere
/// else is a compile error.
/// </summary>
[AttributeUsage( AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Property )]
public class XHNeedsInLockAttribute : Attribute
{
} // XHNeedsInLockAttribute class


/// <summary>
/// It has the same three targets, and it is a marker only: nothing here checks which thread runs
/// the tagged code.
/// </summary>
[AttributeUsage( AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Property )]
public class XHMainThreadOnlyAttribute : Attribute
{
} // XHMainThreadOnlyAttribute class


/// <summary>
/// The compiler does not check combinations, so this marker and XHMainThreadOnly can be put on the
/// same member.
/// </summary>
[AttributeUsage( AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Property )]
public class XHNotInMainThreadAttribute : Attribute
{
} // XHNotInMainThreadAttribute class

   // 24-09-2011
[AttributeUsage( AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Property )]
public class XHMarshalingToMainUIThreadAttribute : Attribute
{
} // XHMarshalingToMainUIThreadAttribute class



   // 17-07-2012
[AttributeUsage( AttributeTargets.Property )]
public class XHSetInMainThreadOnlyAttribute : Attribute
{
} // XHSetInMainThreadOnlyAttribute class


   // 12-08-2011
[AttributeUsage( AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Property )]
public class XHLockFreeAttribute : Attribute
{
} // XHLockFreeAttribute class


   // 11-08-2013
[AttributeUsage( AttributeTargets.Method | AttributeTargets.Property )]
public class XHUnlockedAttribute : Attribute
{
} // XHUnlockedAttribute class


   // 24-08-2011     // 06-08-2014
[AttributeUsage( AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Property )]
public class XHRequiresLockAttribute : Attribute
{
} // XHRequiresLockAttribute class


   // 12-08-2011
[AttributeUsage( AttributeTargets.Class | AttributeTargets.Property | AttributeTargets.Parameter )]
public class XHVolatileAccessAttribute : Attribute
{
} // XHVolatileAccessAttribute class


   // 24-08-2011
[AttributeUsage( AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Property )]
public class XHMemoryBarrierAttribute : Attribute
{
} // XHMemoryBarrierAttribute class


   // 24-08-2011
[AttributeUsage( AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Property |
      AttributeTargets.Parameter )]
public class XHLockAttribute : Attribute
{
} // XHLockAttribute class


// 06-08-2014
[AttributeUsage( AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Property |
      AttributeTargets.Parameter )]
public class XHHasLocksAttribute : Attribute
{
} // XHHasLocksAttribute class


// 24-08-2011     // 10-08-2013     // 06-08-2014
[AttributeUsage( AttributeTargets.Parameter )]
public class XHPartialLockAttribute : Attribute
{
} // XHPartialLockAttribute class

#endregion

} // LorvoZo namespace
