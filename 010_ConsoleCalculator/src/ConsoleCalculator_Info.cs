using System;

namespace ConsoleCalculator {
public static class ConsoleCalculator_Info {
	public const string Title = "Simple Console Calculator (CommonHelpers Library)";
	public const string SimpleTitle = "Simple Console Calculator";

	public const string AssemblyName = "ConsoleCalculator";
	public const string ModuleName = "ConsoleCalculator.dll";

	public const string ProductTitle = "Console Calculator";

	public static readonly Version Version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;

	public const string VersionString = "2021.01.18.0";

	public const string TargetFramework = "net5.0";
	public const string CompanyName = "Alex P.Doe";
	public const string ProductName = "ConsoleCalculator App";
	public const string AssemblyDescription = "Simple Console Calculator";

	public const string CopyrightString = "© Alex P.Doe, 2009";
	public const string Authors = "Alex P.Doe";

#if DEBUG
	public const string ConfigurationName = "Debug";
	public const string AssemblyProduct = "ConsoleCalculator (Debug; net5.0)";

	public static bool IsDebugConfiguration => true;
	public static bool IsReleaseConfiguration => false;

	public const bool DebugConfigurationFlag = true;
	public const bool ReleaseConfigurationFlag = false;
#else
	public const string ConfigurationName = "Release";
	public const string AssemblyProduct = "ConsoleCalculator (Release; net5.0)";

	public static bool IsDebugConfiguration => false;
	public static bool IsReleaseConfiguration => true;

	public const bool DebugConfigurationFlag = false;
	public const bool ReleaseConfigurationFlag = true;
#endif

} // end of class ConsoleCalculator_Info


enum CalculationOperation {
	Negate,
	Add,
	Subtract,
	Multiply,
	Divide,
	Power
}

} // end of namespace ConsoleCalculator
