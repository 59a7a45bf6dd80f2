/*
 * Holds fixed product and build metadata for the export utility as constants, along with a few
 * properties that return English or Russian text. Each localized property calls HLocal.TEXT on
 * every read, with the English text first and the Russian second. The version is read from the
 * running assembly instead of being copied from a constant. The two configuration properties
 * return compile-time flags.
 */
using System;
using CommonHelpers;

namespace CommonHelpers {
}

// ReSharper disable once CheckNamespace

namespace SqlToCsvExport {
    public static class SqlToCsvExport_Info {
        
        public const string AssemblyName = "SqlToCsvExport";
        public const string ModuleName = "SqlToCsvExport.dll";
        
        public const string ProductTitle = "SqlToCsvExport";
        
        public const string VersionString = "2022.08.16.0";
        /// <summary>
        /// Read from the executing assembly's metadata when the class is first initialized. It is
        /// not derived from VersionString, so the two values can differ.
        /// </summary>
        public static readonly Version Version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
        public const string TargetFramework = "net4.0";
        
        /// <summary>
        /// Nothing is cached, so every read returns whichever of the two texts HLocal.TEXT picks at
        /// that moment.
        /// </summary>
        public static string LTitle { get { 
                return HLocal.TEXT("SQL to CSV Export Utility", "Утилита экспорта SQL в CSV"); } }
        public static string LSimpleTitle { get {
                return HLocal.TEXT("SqlToCsvExport", "SqlToCsvExport"); } }
        
        public const string CompanyName = "Ivan P.Sokolov";
        
        public static string LCopyright { get {
                return HLocal.TEXT("© Ivan P.Sokolov, 2012", "© Соколов И.П., 2012"); } }
        public static string LCopyrightCON { get {
                return HLocal.TEXT("(c) Ivan P.Sokolov, 2012", "(c) Соколов И.П., 2012"); } }
        
        public static string LCompany { get {
                return HLocal.TEXT("Ivan P.Sokolov", "Соколов И.П."); } }
        
        public const string ProductName = "SqlToCsvExport utility";
        
        public const string AssemblyDescription = "SQL to CSV export utility";
        
        public const string CopyrightString = "© Ivan P.Sokolov, 2012";
        
        public const string Authors = "Ivan P.Sokolov";
        
        public const string ConfigurationName = "Debug";
        
        public const string AssemblyProduct = "SqlToCsvExport (Debug; net4.0)";
        
        public const string VersionStringEx = "2022.08.16.0 (Debug)";
        public const string VersionStringExCON = "2022.08.16.0 (D)";
        
        public const bool DebugConfigurationFlag = true;
        
        public const bool ReleaseConfigurationFlag = false;
        
        /// <summary>
        /// Returns the compile-time constant, so the answer never changes while the process runs.
        /// The paired flags are set to opposite values.
        /// </summary>
        public static bool IsDebugConfiguration {
            get {
                return SqlToCsvExport_Info.DebugConfigurationFlag;
            }
        }
        
        public static bool IsReleaseConfiguration {
            get {
                return SqlToCsvExport_Info.ReleaseConfigurationFlag;
            }
        }
    }
}
