/*
 * Front end for assertions: FAIL, Verify and Deny pass the message or condition, a depth number
 * and the calling assembly to the matching assertion_fail method. UseFatalError reads and writes a
 * setting held on assertion_fail.F.
 */
using System;
using System.Reflection;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace bratalio {
public static class assertion
{
 // Default behaiviour is fast throw / exit on assertion failure:

  public static string FailureCategoryName => assertion_fail.F.Name;
  
  /// <summary>
  /// Forwards both ways to assertion_fail.F.UseFatalError, so a write here changes that shared
  /// setting for every caller.
  /// </summary>
  [volatile_access]
  public static bool UseFatalError { 
    get => assertion_fail.F.UseFatalError;
    set => assertion_fail.F.UseFatalError = value;
  }

 // .. assertion section :

  [MethodImpl(MethodImplOptions.NoInlining)]
  [doesnt_return]
  [calling_assembly]
  public static EFake FAIL(string message) 
  	=> assertion_fail.Fail(message, new EAssertionFailed(),1,Assembly.GetCallingAssembly());

  /// <summary>
  /// NoInlining keeps these methods as real stack frames, so Assembly.GetCallingAssembly returns
  /// the assembly of the code that called FAIL, Verify or Deny. With inlining, a different assembly
  /// could be reported.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  [doesnt_return]
  [calling_assembly]
  public static EFake FAIL(string messageFmt, params object[] args) 
    => assertion_fail.Fail(String.Format(messageFmt,args), new EAssertionFailed(),1,Assembly.GetCallingAssembly());

  /// <summary>
  /// If assertion_fail.Verify yields null, a plain Exception with an internal-error text is thrown
  /// instead of returning; otherwise its result is cast to bool.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  [returns_source]
  [calling_assembly]
  public static bool Verify(bool condition) 
  	=> (bool)(assertion_fail.Verify(condition, null,0,Assembly.GetCallingAssembly())
             ?? throw new Exception("APP INTERNAL ERROR: No exception was thrown on failed assertion"));

  [MethodImpl(MethodImplOptions.NoInlining)]
  [calling_assembly]
  public static void Deny(bool unacceptableCondition) 
      => assertion_fail.Deny(unacceptableCondition, null, 0, Assembly.GetCallingAssembly());
} // assertion

} // bratalio
