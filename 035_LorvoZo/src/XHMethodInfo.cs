using System;
using System.Reflection;

namespace LorvoZo
{
  // Reflection calls of methods by name.
  public static class XHMethodInfo
  {
    static XHMethodInfo()
    {
      LorvoZo_Core.Access();
    }

    // Calls the public static method of the type that fits the arguments; an exception of the
    // method comes wrapped in TargetInvocationException.
    public static object InvokeStaticMethod( Type type, string methodName, [XHOptional] params object[] parameters )
    {
      XHArgChecking.VerifyNotNulls( type, methodName );

      return type.InvokeMember( methodName,
          BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Static, null, null, parameters );
    }

    // Calls a public static method without arguments of the type named in the assembly.
    public static object InvokeStaticMethod( Assembly assembly, string typeName, string methodName )
    {
      XHArgChecking.VerifyNotNulls( assembly, typeName, methodName );

      return InvokeStaticMethod( assembly.GetType( typeName, true ), methodName, new object[0] );
    }
  } // XHMethodInfo class
}
