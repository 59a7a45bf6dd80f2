#nullable disable
using CommonHelpers;
using System;
using static System.Console;
#pragma warning disable CA1253
namespace ConsoleCalculator
  {public static class ConsoleCalculator_Info
     {// Titles.
      public const string Title = "Simple Console Calculator (CommonHelpers Library)",
                          SimpleTitle = "Simple Console Calculator",
      // Assembly.
                          AssemblyName = "ConsoleCalculator",
                          ModuleName = "ConsoleCalculator.dll",
      // Attributes.
                          ProductTitle = "Console Calculator",
                          VersionString = "2021.01.18.0",
                          TargetFramework = "net5.0",
                          CompanyName  = "Sample Developer",
                          ProductName = "ConsoleCalculator App",
                          AssemblyDescription = "Simple Console Calculator",
                          CopyrightString = "© Sample Developer, 2009",
                          Authors = "Sample Developer",
      // Configurations.
                          ConfigurationName = "Debug",
                          AssemblyProduct = AssemblyName+" ("+ConfigurationName+"; "+TargetFramework+")";

      public static readonly Version Version = new Version(VersionString);

      // Flags.
      public const bool DebugConfigurationFlag   =
                        #if DEBUG
                             true
                        #else
                             false
                        #endif // DEBUG
                       ,
                        ReleaseConfigurationFlag =
                        #if RELEASE
                             true
                        #else
                             false
                        #endif
                       ;

      // Characteristics.
      public static bool IsDebugConfiguration    => DebugConfigurationFlag;
      public static bool IsReleaseConfiguration  => ReleaseConfigurationFlag;
     }
   internal enum CalculationOperation {Negate,Add,Subtract,Multiply,Divide,Power}
   internal static class AppExitFailureExceptionMarkers
     {public static readonly object UnexpectedArguments = typeof(AppExitFailureExceptionMarkers);}
  }
