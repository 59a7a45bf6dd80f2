/*
 * Static access point for the container built in Program.Main: SpecifyProvider has to run first,
 * or Provider throws InvalidOperationException. The named properties resolve their service on
 * first use and keep it in a private static field, so later reads skip the container.
 */
namespace BookRegistry.Client;
using CommonHelpers.WASM;
using System.Net.Http;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Authorization;
using Microsoft.Extensions.DependencyInjection;

internal static class Services
{
	[HStrictResult]
	public static IServiceProvider Provider => _Provider_ ?? throw new InvalidOperationException("Service provider has not been specified.");

	/// <summary>
	/// GetRequiredService throws when nothing is registered for R, so a return here is a resolved
	/// instance.
	/// </summary>
	public static R GetService<R>()
	{
		R service = Provider.GetRequiredService<R>();
		if (service == null)
			throw HAssertion.FAIL();
		return service;
	}//GetService

	public static HttpClient HttpClient => RetreiveService<HttpClient>(ref _HttpClient_);
	public static NavigationManager NavigationManager => RetreiveService<NavigationManager>(ref _NavigationManager_);
	public static IAuthorizationService AuthorizationService => RetreiveService<IAuthorizationService>(ref _AuthorizationService_);
	public static HomeService HomeService => RetreiveService<HomeService>(ref _HomeService_);
	public static UserAuthorizationService UserAuthorizationService => RetreiveService<UserAuthorizationService>(ref _UserAuthorizationService_);

	//Implementation:
	public static void SpecifyProvider(IServiceProvider provider) => _Provider_ = provider;

	private static IServiceProvider _Provider_;
	private static HttpClient _HttpClient_;
	private static NavigationManager _NavigationManager_;
	private static IAuthorizationService _AuthorizationService_;
	private static HomeService _HomeService_;
	private static UserAuthorizationService _UserAuthorizationService_;

	/// <summary>
	/// A null field means not yet resolved. Because HttpClient is registered as transient, caching
	/// here fixes one instance for every later read of Services.HttpClient.
	/// </summary>
	private static T RetreiveService<T>(ref T fieldValue) where T : class
	{
		T result = fieldValue;
		if (result == null)
			fieldValue = result = GetService<T>();
		return result;
	}//RetreiveService
}//Services static class
