using System;
using System.Reflection;

using CommonHelpers;

namespace LnkConverter
{
  public static class LnkConverter_Info
  {
    public const string AssemblyName = "LnkConverter";
    public const string ModuleName = AssemblyName + ".dll";
    public const string ProductTitle = "LnkConverter utility (console app.)";

    /// <summary>
    /// Each L-prefixed property calls HLocal.TEXT on every get, so the language chosen applies at
    /// the moment it is read.
    /// </summary>
    public static string LTitle { get { return HLocal.TEXT("Converter of link files \"lnk\"/\"txt\"", "Конвертер ссылочных файлов \"lnk\"/\"txt\""); } }
    public static string LSimpleTitle { get { return HLocal.TEXT("Converter of link files", "Конвертер ссылочных файлов"); } }

    /// <summary>
    /// Read from the assembly metadata at run time, unlike the literal VersionString below, so the
    /// two values are not tied together.
    /// </summary>
    public static readonly Version Version = Assembly.GetExecutingAssembly().GetName().Version;
    public const string VersionString = "2021.01.18.0";
    public const string TargetFramework = "net4.6";

    public const string CompanyName = "Example Author";
    public const string ProductName = "LnkConverter utility";
    public const string AssemblyDescription = "LnkConverter utility";
    public const string CopyrightString = "© Example Author, 2014";
    public const string Authors = "Example Author";

    public static string LCopyrightCON { get { return HLocal.TEXT("(c) Example Author, 2014", "(c) Пример Автор, 2014"); } }

    public const string ConfigurationName = "Debug";
    /// <summary>
    /// Composes to "LnkConverter (x64/Debug; net4.6)".
    /// </summary>
    public const string AssemblyProduct = AssemblyName + " (x64/" + ConfigurationName + "; " + TargetFramework + ")";

    public const string VersionStringEx = VersionString + " (x64) — " + ConfigurationName;

    public const bool DebugConfigurationFlag = true;
    public const bool ReleaseConfigurationFlag = false;

    /// <summary>
    /// Startup passes this flag to HException.ComposeChainedMessage when it reports an
    /// initialization failure.
    /// </summary>
    public static bool IsDebugConfiguration { get { return DebugConfigurationFlag; } }
    public static bool IsReleaseConfiguration { get { return ReleaseConfigurationFlag; } }
  }
}
