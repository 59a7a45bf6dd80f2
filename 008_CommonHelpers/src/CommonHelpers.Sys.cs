/*
 * Holds descriptive constants for the CommonHelpers.Sys assembly, along with two constant
 * configuration flags and the read-only properties that expose them. Version is read from the
 * executing assembly's metadata when the class is first used, so it can differ from the literal
 * VersionString. CommonHelpers_Sys has an empty Access method. Calling it makes its static
 * constructor run first, and that constructor triggers CommonHelpers_Core's own initialization.
 */
using System;
using System.Reflection;


namespace CommonHelpers
{
  //===========================================================================
  public static class CommonHelpers_Sys_Info
  {
    // ************************** External Access ****************************
    public const String AssemblyName       = "CommonHelpers.Sys";
    public const String ModuleName         = "CommonHelpers.Sys.dll";     
    public const String ProductTitle       = "CommonHelpers library";     
    public const String VersionString      = "2021.01.18.0";      
    public const String TargetFramework    = "net4.6";      
    public const String CompanyName        = "Example Author";  
    public const String ProductName        = "CommonHelpers lib.";         
    public const String AssemblyDescription = "CommonHelpers library (.NET)";
    public const String CopyrightString    = "\u00A9 Example Author, 2009";
    public const String Authors            =   "Example Author"; 
    public const String ConfigurationName  = "Debug";       
    public const String AssemblyProduct    = "CommonHelpers.Sys (Debug; net4.6)";
    /// <summary>
    /// Read once during type initialization from the assembly's real metadata, unlike the string
    /// constants above, which are fixed text.
    /// </summary>
    public static readonly Version Version = Assembly.GetExecutingAssembly().GetName().Version;

    /// <summary>
    /// Returns the constant at run time; another assembly that reads DebugConfigurationFlag
    /// directly has the value copied into it when that assembly is compiled.
    /// </summary>
    public static Boolean IsDebugConfiguration
    {
      get { return DebugConfigurationFlag; }
    }

    public static Boolean IsReleaseConfiguration
    {
      get { return ReleaseConfigurationFlag; }
    }

    // ************************* Interior Surface ****************************
    public const Boolean DebugConfigurationFlag   = true;
    public const Boolean ReleaseConfigurationFlag = false;
  } // End of class CommonHelpers_Sys_Info


  //===========================================================================
  public static class CommonHelpers_Sys
  {
    // ************************** External Access ****************************
    public static void Access() { }

    // ************************* Interior Surface ****************************
    static CommonHelpers_Sys()
    {
      // A static constructor runs before the first access to any static member, so calling
      // CommonHelpers_Sys.Access forces CommonHelpers_Core to be set up first.
      CommonHelpers_Core.Access();
    }
  } // End of class CommonHelpers_Sys
}
