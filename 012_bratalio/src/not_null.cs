/*
 * Inline null guards that return their argument when it holds a value and throw ENullValue
 * otherwise. The _ overloads cover references and IntPtr, where IntPtr.Zero counts as null. V
 * covers Nullable<T> and returns the unwrapped T.
 */
using System;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Reflection.Emit;
using System.Runtime.Versioning;
using System.Security;
using System.Security.Permissions;

using Microsoft.Win32;
using Microsoft.Win32.SafeHandles;

using System.Diagnostics.CodeAnalysis;

namespace bratalio {
public static class not_null 
{
  [strict_result]
  public static T _<T>(T instance) where T: class       => instance ?? throw e_null_value.New("Value of reference is null");
  
  [strict_result] [returns_source]
  public static IntPtr _(IntPtr ip)     => ip == IntPtr.Zero ? throw e_null_value.New("Value of IntPtr is NULL") : ip;
  [strict_result]
  public static T V<T>(Nullable<T> nullableValue) where T: struct   => nullableValue ?? throw e_null_value.New("Value of Nullable<> is null");

} // not_null
}
