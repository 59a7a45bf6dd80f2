/*
 * Extension methods that return a reference or a nullable value unchanged when it is present and
 * throw InvalidOperationException when it is null, so null checks can be chained inline.
 */
using CommonHelpers;



namespace BookRegistry.Server
  {
  static class NotNullInterpreter
    {
    [HStrictResult]
    public static T NN<T> (this T sourceInstance) where T: class
    => sourceInstance ?? throw new System.InvalidOperationException ("Source instance (reference) is unexpectedly null.");



    [HStrictResult]
    public static T V<T> (this T? sourceNullableValue) where T: struct
    => sourceNullableValue ?? throw new System.InvalidOperationException ("Source nullable value is unexpectedly null.");
    }
  }
