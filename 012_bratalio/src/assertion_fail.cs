using System.Reflection;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace bratalio {
public static partial class assertion_fail
{
// Default behaiviour is fast throw / exit on assertion failure:

  [calling_assembly]
  public static EFake DEAD_BRANCH() 
      => assertion_fail.Fail("Execution passed unreachable (in design) code fragment",null,1,Assembly.GetCallingAssembly());

} // assertion_fail

} // bratalio
