/*
 * Extension methods that hand a class reference to HNN._ and a nullable struct to HNN.V, adding
 * nothing of their own.
 */
using CommonHelpers.WASM;
namespace BookRegistry.Client;

internal static class NotNullInterpreter
{
	[HStrictResult]
	public static T NN<T>(this T sourceInstance) where T : class => HNN._<T>(sourceInstance);
	[HStrictResult]
	public static T V<T>(this T? sourceNullableValue) where T : struct => HNN.V<T>(sourceNullableValue);
}//NotNullInterpreter class
