/*
 * Carries one fatal error's description into RaiseError: the source assembly, the category, and an
 * optional message, stack trace and exception.
 */
using System;
using System.Diagnostics;
using System.Reflection;

namespace bratalio
{
  public class FatalErrorArgs
  {
    public FatalErrorArgs(Assembly sourceAssembly, string causeOrCategory)
    {
      SourceAssembly = sourceAssembly;
      CauseOrCategory = causeOrCategory;
    }

    public Assembly SourceAssembly { get; set; }
    public string CauseOrCategory { get; set; }
    public string ErrorMessage { get; set; }
    public StackTrace StackTrace { get; set; }
    public Exception Exception { get; set; }
    /// <summary>
    /// Initialized from the current async flow's dispatcher stack when the object is created.
    /// </summary>
    public StackTrace DispatcherCallerStack { get; set; } = fatal.DispatcherCallerCurrentStack;
  }
}
