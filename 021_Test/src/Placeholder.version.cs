using System;

namespace Test;

public static class Compilation
{
	public static bool IsDebug =>
		#if DEBUG
		true;
#else
		false;
#endif

	public static bool IsRelease =>
		#if RELEASE
		true;
#else
		false;
#endif
}

/// <summary>Компиляционная информация {продукта|сборки|приложения}.</summary>
public static class Test_Info
{
	public const string AssemblyName = "Test";
	public const string ModuleName = "Test.dll";
	public const string ProductTitle = @"Test application";
	public const string VersionString = "2022.03.18.2";
	public static readonly System.Version Version = new System.Version(2022,03,18,2);
	public const string TargetFramework = "net6.0";
	public const string BuildExtension = ".standard";
	public const bool BuildExtFlag_Standard = true;
	public const bool BuildExtFlag_Win32 = false;
	public const bool BuildExtFlag_Wasm = false;
	public const string CompanyName = @"Example Author";
	public const string ProductName = @"Test app.";
	public const string AssemblyDescription = @"Console test";
	public const string Copyright = @"© Example Author, 2022";
	public const string Authors = @"Example Author";

	public const string Configuration =
#if DEBUG
	"Debug";
#else
	"Release";
#endif

	public const string AssemblyProduct = "Test (Debug; net6.0)";
	public const bool IsDebug =
#if DEBUG
	true;
#else
	false;
#endif
	public const bool IsRelease =
#if RELEASE
	true;
#else
	false;
#endif
	public const string PublicKeyString = @"";
	public const string PublicKeyToken = @"";
}
