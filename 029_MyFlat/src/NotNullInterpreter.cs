/*
 * Short extension methods that forward to HNN: NN for references and V for nullable value types.
 * InAction and Program call NN on a declaring type and an assembly name.
 */
using CommonHelpers;
using System.Runtime.CompilerServices;


namespace MyFlat
{
  internal static class NotNullInterpreter
  {
    [HStrictResult]
    public static T NN<T>(this T sourceInstance) where T: class => HNN.@_(sourceInstance);

    [HStrictResult]
    public static T V<T>(this T? sourceNullableValue) where T: struct => HNN.V(sourceNullableValue);
  }
}
