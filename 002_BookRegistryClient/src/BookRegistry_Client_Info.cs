/**
 *	WARNING! WARNING! WARNING!
 *	AUTO-GENERATED FILE. DO NOT CHANGE IT DIRECTLY, OR ALL THE CHANGES WILL BE LOST LATER!
 **/

namespace BookRegistry.Client;

/// <summary>
/// Program reads ConfigurationName and the two Is…Configuration properties from here, so these
/// values decide the console banner text and how UserAuthorizationService labels its login
/// operation.
/// </summary>
public static class BookRegistry_Client_Info
{
	public const String	AssemblyName		=  "BookRegistry.Client";
	public const String	ModuleName		=  "BookRegistry.Client.dll";

	public const String	ProductTitle		=  "BookRegistry client application";
	public const String	VersionString		=  "2021.01.18.1";
	public const String	TargetFramework		=  "net5.0";
	public const String	CompanyName		=  "Jan P.Example";
	public const String	ProductName		=  "BookRegistry application";
	public const String	ProductDescription	=  "Sample Web-application based on Blazor-WASM (Client)";
	public const String	CopyrightString		=  "© Jan P.Example, 2020";
	public const String	Authors			=  "Jan P.Example";
	public const String	PublicKeyToken		=  "1fa2f5a4f1a747ec";
	public const String	PublicKeyString		=  "00240000048000001401000006020000002400005253413100080000010001003171b72233a76c2d73b792b066851bc48945b28840dc357e5c5ecb0c81dcceec897b76e7f568c9ae3533869accba40e071b5d86ac1806e551e9ef6f6e5cb578e26bd54a400397d79c397ac0b4f9583d93e4f6b9cd213d33e88e3a1a72677d9771b0578c081c8abdc37f062ddc9c129c76dfdd1478b68314cb81c9335269cc5b623628058c34027208181621ac706ff2cc23cd0baeb67879436f173de2d433a7caec141743d11dbd829fa93182b9869d4b51f33349cd43846f6cd8453b1495a2beddd1243207b5ba022ee8a39b4ea9dc68b424e6b4838a26872e99098f53d8333282508429eea5db206f4fa5a440eaa992a1375794effdab7ea4b405d866deaa0";

	public const String	ConfigurationName		=  "Debug";
	/// <summary>
	/// Unlike the const flags below, these are properties, so conditions such as the one in
	/// ESC_AuthorizeUser_A are not compile-time constants and both branches stay compiled.
	/// </summary>
	public static bool	IsDebugConfiguration		=>  true;
	public static bool	IsReleaseConfiguration		=>  false;
	public const Boolean	DebugConfigurationFlag		=  true;
	public const Boolean	ReleaseConfigurationFlag	=  false;

	/// <summary>
	/// Read from the executing assembly's metadata once, at type initialization, and passed through
	/// the NN extension from NotNullInterpreter.
	/// </summary>
	public static readonly Version Version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.NN();
}//BookRegistry_Client_Info class
