/*
 * Starts the WebAssembly client: it records the debug flag and application name, prints a banner,
 * registers services, builds the host and gives its provider to Services and ServicesAFX before
 * anything is resolved from them. It then loads configuration, applies the configured language as
 * the culture and runs the host. The culture step has to follow TryLoadConfiguration because it
 * reads App.QueryLanguage, which ApiArgumentsBase also copies into every request.
 */
using CommonHelpers.WASM;
using HThreadStaticAttribute = CommonHelpers.WASM.HThreadStaticAttribute;
using TELRENEX;
using Microsoft.AspNetCore.Components.WebAssembly.Hosting;
using Microsoft.Extensions.DependencyInjection;

namespace BookRegistry.Client;

public class Program
{
	public static bool IsDebugConfiguration => BookRegistry_Client_Info.IsDebugConfiguration;
	public static bool IsReleaseConfiguration => BookRegistry_Client_Info.IsReleaseConfiguration;
	public static string ConfigurationName => BookRegistry_Client_Info.ConfigurationName;

	public static async Task Main(string[] args)
	{
		UProgram.SpecifyIsDebugConfiguration(IsDebugConfiguration);
		UProgram.SpecifyApplicationName("BookRegistry");
		UBreakdown.TabSubstSpaceCount = 4;

		UConsole.Print("BookRegistry.Client");
		UConsole.Print("© Jan P.Example, 2020");
		UConsole.Print("Compilation: {0}", ConfigurationName);


		var builder = WebAssemblyHostBuilder.CreateDefault(args);
		builder.Services.AddOptions();
		builder.Services.AddAuthorizationCore();
		builder.Services.AddScoped<Microsoft.AspNetCore.Components.Authorization.AuthenticationStateProvider, CustomAuthStateProvider>();
		builder.Services.AddSingleton<HomeService>();
		builder.Services.AddSingleton<UserAuthorizationService>();
		builder.Services.AddSingleton<WeatherForecastService>();
		// Registers the in-process JS runtime as its own singleton; if the injected IJSRuntime did
		// not implement that interface, the cast would throw InvalidCastException on resolution.
		builder.Services.AddSingleton(sp => (Microsoft.JSInterop.IJSInProcessRuntime)sp.GetRequiredService<Microsoft.JSInterop.IJSRuntime>());
		builder.RootComponents.Add<App>("#app");

		// Transient, so each resolution from the container creates a new HttpClient rooted at the
		// app's base address.
		builder.Services.AddTransient(sp
			=> new System.Net.Http.HttpClient { BaseAddress = new Uri(builder.HostEnvironment.BaseAddress) });

		var host = builder.Build();
		var provider = host.Services;
		Services.SpecifyProvider(provider);
		ServicesAFX.SpecifyProvider(provider);

		await App.TryLoadConfiguration(copyProperties: true);

		UseLanguage(App.QueryLanguage);

		await host.RunAsync();
	}//Main

	[HThreadStatic]
	public static void UseLanguage(string language)
	{
		string specificCultureId = GetSpecificCultureId(language);
		SetCulture(specificCultureId != null ? new System.Globalization.CultureInfo(specificCultureId) : null);
	}//UseLanguage

	private static string GetSpecificCultureId(string language)
	{
		if (language == null)
			return null;

		// Matching ignores case: "en" and "En" both give en-US, while anything other than EN or RU
		// gives null, which SetCulture turns into the invariant culture.
		switch (language?.ToUpper())
		{
			case "EN":	return "en-US";
			case "RU":	return "ru-RU";
		}//switch
		return null;
	}//GetSpecificCultureId

	[HThreadStatic]
	private static void SetCulture(System.Globalization.CultureInfo culture)
	{
		bool invariant = false;
		if (culture == null)
		{
			culture = System.Globalization.CultureInfo.InvariantCulture;
			invariant = true;
		}//if

		// Formatting and UI culture get the same value, so "ru" gives ru-RU for number and date
		// formatting as well as for resource lookup.
		HThread.CurrentThread.CurrentCulture = HThread.CurrentThread.CurrentUICulture = culture;
		Console.WriteLine("Main-thread culture(s): {0}", invariant	? "Invariant"
										: culture.ToString());
	}//SetCulture
}//Program class
