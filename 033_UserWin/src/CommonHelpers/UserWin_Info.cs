/*
 * Holds fixed assembly metadata as constants: identity, descriptive text and the build
 * configuration, here Debug for the net4.6 target. Only Version is computed, taken at run time
 * from the executing assembly's own name rather than from VersionString.
 */
namespace CommonHelpers {
	public static class UserWin_Info {
		public const string AssemblyName = "UserWin";
		public const string ModuleName = "UserWin.dll";
		public const string ProductTitle = "UserWin Library";
		public const string VersionString = "2019.05.23.0";
		public const string TargetFramework = "net4.6";
		public const string CompanyName = "Example Developer";
		public const string ProductName = "Window UI Extensions";
		public const string AssemblyDescription = "Window UI Extensions (.NET)";
		public const string CopyrightString = "© Example Developer, 2009";
		public const string Authors = "Example Developer";

		public const string ConfigurationName = "Debug";
		public const string AssemblyProduct = "UserWin (Debug; net4.6)";

		public const bool DebugConfigurationFlag = true;
		public const bool ReleaseConfigurationFlag = false;

		/// <summary>
		/// Properties, unlike the const flags above, are read when called rather than copied into
		/// callers at compile time.
		/// </summary>
		public static bool IsDebugConfiguration {get {return  true;}}
		public static bool IsReleaseConfiguration {get {return !true;}}

		public static readonly System.Version Version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
	} // end of class UserWin_Info

} // end of namespace CommonHelpers
