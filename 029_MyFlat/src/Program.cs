/*
 * Holds settings for the whole process: the executing assembly's base name, a development flag
 * that must be set through SpecifyDevelopmentBehaviour before it is read, and the SQL Server
 * connection string. The static constructor registers the connection string property as
 * HQueryExecContextBase's accessor, so the string is rebuilt each time that accessor is invoked.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using CommonHelpers;


namespace MyFlat
{
  public class Program
  {
    public static readonly string   AppModuleBaseName;
    /// <summary>
    /// Three-state int: -1 means unset, otherwise it holds ToInt of the bool. The field is
    /// volatile, so a value written by one thread is visible to the others.
    /// </summary>
    static volatile int _DevelopmentBehaviour_;
    public static bool DevelopmentBehaviour
    {
      get
      {
        int _development = _DevelopmentBehaviour_;
        if (_development < 0)
          throw PropertyNotSpecifiedError();
        return _development.FromInt();
      }
    }

    // Connection strings
    [HAsyncStatic]
    public static string ConnectionString
    {
      get
      {
        // Uses integrated security. Current Language comes from QueryContext on each read, so the
        // string can differ from one query context to the next.
        return $@"Server={StartupData.ServerName};Initial Catalog={StartupData.DatabaseName};Integrated Security=True;" +
               $@"Application Name={AppModuleBaseName} (Web-service);Current Language={QueryContext.DBLanguageOrDefault()};MultipleActiveResultSets=False;Pooling=True";
      }
    }

    public static bool IsDebugConfiguration   => MyFlat_Info.IsDebugConfiguration;
    public static bool IsReleaseConfiguration => MyFlat_Info.IsReleaseConfiguration;

    public static string ConfigurationName => "Debug";

    internal static void SpecifyDevelopmentBehaviour(bool value) => _DevelopmentBehaviour_ = value.ToInt();

    /// <summary>
    /// Called from the DevelopmentBehaviour getter, CallerMemberName fills in
    /// "DevelopmentBehaviour", so the message names that property.
    /// </summary>
    static InvalidOperationException PropertyNotSpecifiedError([CallerMemberName][HRequired] string propertyName = null) =>
                                    HInvOpExceptionCreator.Create("Program property \"{0}\" has not been specified.",
                                                                                                    HArgChecking.NN(propertyName));

    static Program()
    {
      AppModuleBaseName = Assembly.GetExecutingAssembly().GetName().Name.NN();
      // Starts as -1, so reading DevelopmentBehaviour throws until SpecifyDevelopmentBehaviour
      // sets it.
      _DevelopmentBehaviour_ = -1;
      HQueryExecContextBase.ConnectionStringAccessor = () => ConnectionString;
    }
  }
}
