/*
 * Extension methods NN and V pass a reference or a nullable value through fromStatic, and both are
 * marked HStrictResult.
 */
using CommonHelpers;

namespace MyFlat
{
   internal static partial class NotNullInterpreter
   {
      [
         HStrictResult,
      ]
      public static T NN<T>(this T sourceInstance)
         where T: class => fromStatic(sourceInstance);

      [
         HStrictResult,
      ]
      public static T V<T>(this T? sourceNullableValue) 
         where T: struct => fromStatic(sourceNullableValue);
   }
}
