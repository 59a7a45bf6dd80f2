namespace BookRegistry.Client;

using Newtonsoft.Json;
using CommonHelpers.WASM;

/// <summary>A part of every API-request's argument container.</summary>
public class ApiArgumentsBase : HPropertyNNBase
{
	/// <remarks>We intentionally ask for specific language at each API call.</remarks>
	[JsonProperty(Order=Int32.MinValue)] public string query_Language { get; set; }

    /// <summary>
    /// Every request captures the query language current when the arguments object is created.
    /// </summary>
    public ApiArgumentsBase()
	{ query_Language = App.QueryLanguage; }
}//ApiArgumentsBase class

/// <summary>A base of every return argument container.</summary>
public abstract class ApiPropertiesBase : HPropertyNNBase
{
	/// <summary>
	/// Constant flags available to all return containers.
	/// </summary>
	public static bool has_data => false;
	public static bool no_data => true;
}//ApiPropertiesBase abstract class
