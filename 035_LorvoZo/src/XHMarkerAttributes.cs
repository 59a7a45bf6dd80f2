using System;

namespace LorvoZo
{
  // Marker attributes of the library; they carry no data. Only XHSyncOnlyDisposable and
  // XHTraceConfiguration are read by code (XHDisposable's finalizer, XHAssembly.IsConfiguredForTrace).

  // The parameter may be null.
  [AttributeUsage( AttributeTargets.Parameter )]
  public class XHOptionalAttribute : Attribute
  {
  } // XHOptionalAttribute class

  // The parameter may be null in some cases (e.g. when another argument makes it unused).
  [AttributeUsage( AttributeTargets.Parameter )]
  public class XHPartiallyOptionalAttribute : Attribute
  {
  } // XHPartiallyOptionalAttribute class

  // The method may return null.
  [AttributeUsage( AttributeTargets.Method | AttributeTargets.Property )]
  public class XHOptionalResultAttribute : Attribute
  {
  } // XHOptionalResultAttribute class

  // The member never gives null.
  [AttributeUsage( AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field )]
  public class XHNotNullAttribute : Attribute
  {
  } // XHNotNullAttribute class

  // The result is strict (not a guess).
  [AttributeUsage( AttributeTargets.Method | AttributeTargets.Property )]
  public class XHStrictResultAttribute : Attribute
  {
  } // XHStrictResultAttribute class

  // The member acts on the calling thread's own state.
  [AttributeUsage( AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field )]
  public class XHThreadStaticAttribute : Attribute
  {
  } // XHThreadStaticAttribute class

  // Instances of the type may be used from several threads.
  [AttributeUsage( AttributeTargets.Class | AttributeTargets.Struct )]
  public class XHThreadSafeAttribute : Attribute
  {
  } // XHThreadSafeAttribute class

  // An XHDisposable type whose instances must be disposed explicitly; the finalizer throws for a
  // still valid instance.
  [AttributeUsage( AttributeTargets.Class )]
  public sealed class XHSyncOnlyDisposableAttribute : Attribute
  {
  } // XHSyncOnlyDisposableAttribute class

  // Marks an assembly built with tracing on.
  [AttributeUsage( AttributeTargets.Assembly )]
  public sealed class XHTraceConfigurationAttribute : Attribute
  {
  } // XHTraceConfigurationAttribute class
}
