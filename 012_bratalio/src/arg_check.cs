/*
 * Guard helpers that test an argument and hand it back unchanged when it passes, so a check can
 * sit inline in an expression such as an assignment or a constructor argument. On failure they
 * throw an exception built by arg_check_errors or e_argument_null, carrying the given paramName.
 * Generic versions cover any struct that meets the constraint. The int, double, decimal, TimeSpan
 * and DateTime overloads are chosen by C# overload resolution over the generic ones for those
 * types. The _PV wrappers at the end run the same checks but take the name from ParamVar.Name
 * instead of a caller string, and nothing here keeps state between calls.
 */
using System;

namespace bratalio {
public static class arg_check 
{
  /// <summary>
  /// Throws ArgumentNullException whose text starts with the bracketed name from PN, e.g. "[items]
  /// Argument cannot be null". For a non-nullable value type T the null test is always false, so
  /// the value comes straight back. A Nullable&lt;T&gt; with no value does count as null.
  /// </summary>
  public static T NN<T>(T value, string paramName)
    => value == null ? throw e_argument_null.NewWith(paramName,"{0}Argument cannot be null",arg_check_errors.PN(paramName))
               : value;

  /// <summary>
  /// Scans every element and throws on the first null, naming paramName. A null array itself passes
  /// and is returned as null, and an empty array passes as well, so rejecting a missing array takes
  /// NN in addition.
  /// </summary>
  public static T[] NotNulls<T>(T[] values, string paramName)
  {
    if(values == null) return values;
    int rank = values.Length;
    for(int i=0; i < rank; i++) {
      if(values[i] != null) continue;
      throw arg_check_errors.ARRAY_OF_NOT_NULL_VALUES_WAS_EXPECTED(paramName);
    }
    return values;
  }

  /// <summary>
  /// Zero means default(T): 0 for numbers, Guid.Empty, TimeSpan.Zero, DateTime.MinValue and so on.
  /// The IEquatable&lt;T&gt; constraint lets value.Equals bind to Equals(T), so the default is
  /// compared without boxing.
  /// </summary>
  [returns_source]
  public static T NotZero<T>(T value, string paramName) 
      where T : struct, IEquatable<T>
    => value.Equals(default(T)) 
       ? throw arg_check_errors.NONZERO_VALUE_WAS_EXPECTED(paramName)
       : value;

  /// <summary>
  /// Same test as NotZero for structs that lack IEquatable&lt;T&gt;; Equals then goes through
  /// object.Equals, which boxes default(T).
  /// </summary>
  [returns_source]
  public static T NotZeroB<T>(T value, string paramName) 
      where T : struct
    => value.Equals(default(T)) 
       ? throw arg_check_errors.NONZERO_VALUE_WAS_EXPECTED(paramName)
       : value;

  /// <summary>
  /// Negative means CompareTo(default(T)) &lt; 0, so for signed numbers -1 throws while 0 passes.
  /// For a type whose default is its smallest value, such as DateTime, no value fails.
  /// </summary>
  [returns_source]
  public static T NotNegative<T>(T value, string paramName) 
      where T : struct, IComparable<T>
    => value.CompareTo(default(T)) < 0
           ? throw arg_check_errors.NONNEGATIVE_NUMBER_WAS_EXPECTED(paramName)
           : value;

  /// <summary>
  /// Same comparison as NotNegative, but zero fails too: Positive(0, "n") throws and Positive(1,
  /// "n") returns 1.
  /// </summary>
  [returns_source]
  public static T Positive<T>(T value, string paramName) 
      where T : struct, IComparable<T>
    => value.CompareTo(default(T)) <= 0 
           ? throw arg_check_errors.POSITIVE_NUMBER_WAS_EXPECTED(paramName)
           : value;

  /// <summary>
  /// The bound test is left to ordinal.IsBetween; on failure the exception text lists both bounds,
  /// e.g. "(1,10)".
  /// </summary>
  [returns_source]
  public static T InRange<T>(T value, T from, T to, string paramName) 
      where T : struct, IComparable<T>
    => ordinal.IsBetween(value,from,to) ? value
       : throw arg_check_errors.NOT_IN_RANGE(paramName,from,to);

  /// <summary>
  /// The int overloads use plain operators instead of CompareTo, with the same outcome as the
  /// generic versions for int.
  /// </summary>
  [returns_source]
  public static int NotNegative(int value, string paramName) 
    => value >= 0 ? value : throw arg_check_errors.NONNEGATIVE_NUMBER_WAS_EXPECTED(paramName);

  [returns_source]
  public static int Positive(int value, string paramName) 
    => value > 0 ? value : throw arg_check_errors.POSITIVE_NUMBER_WAS_EXPECTED(paramName);

  [returns_source]
  public static int InRange(int value, int from, int to, string paramName)
    => ordinal.IsBetween(value,from,to) ? value 
        : throw arg_check_errors.NOT_IN_RANGE(paramName,from,to);

  /// <summary>
  /// GE, GT, LE and LT compare against one bound each: GE(5, 5, "n") returns 5, GT(5, 5, "n")
  /// throws, LT(4, 5, "n") returns 4. Their error texts carry the bound but no bracketed name
  /// prefix.
  /// </summary>
  [returns_source]
  public static int GE(int value, int lower, string paramName)
    => value.CompareTo(lower) >= 0 ? value
       : throw arg_check_errors.NOT_GREATER_THAN_OR_EQUAL_TO(paramName,lower);

  [returns_source]
  public static int GT(int value, int xLower, string paramName)
    => value.CompareTo(xLower) > 0 ? value
       : throw arg_check_errors.NOT_GREATER_THAN(paramName,xLower);

  [returns_source]
  public static int LE(int value, int upper, string paramName)
    => value.CompareTo(upper) <= 0 ? value
       : throw arg_check_errors.NOT_LESS_THAN_OR_EQUAL_TO(paramName,upper);

  [returns_source]
  public static int LT(int value, int xUpper, string paramName)
    => value.CompareTo(xUpper) < 0 ? value
       : throw arg_check_errors.NOT_LESS_THAN(paramName,xUpper);

  /// <summary>
  /// NaN fails both NotNegative and Positive, because every ordered operator comparison with NaN is
  /// false. -0.0 passes NotNegative, since -0.0 &gt;= 0 is true.
  /// </summary>
  [returns_source]
  public static double NotNegative(double value, string paramName) 
    => value >= 0 ? value : throw arg_check_errors.NONNEGATIVE_NUMBER_WAS_EXPECTED(paramName);

  [returns_source]
  public static double Positive(double value, string paramName) 
    => value > 0 ? value : throw arg_check_errors.POSITIVE_NUMBER_WAS_EXPECTED(paramName);

  [returns_source]
  public static double InRange(double value, double from, double to, string paramName)
    => ordinal.IsBetween(value,from,to) ? value 
        : throw arg_check_errors.NOT_IN_RANGE(paramName,from,to);

  /// <summary>
  /// These four use double.CompareTo rather than operators. CompareTo orders NaN below every number
  /// and equal to another NaN, so a NaN value fails GE and GT against a number but passes LE and
  /// LT.
  /// </summary>
  [returns_source]
  public static double GE(double value, double lower, string paramName)
    => value.CompareTo(lower) >= 0 ? value
       : throw arg_check_errors.NOT_GREATER_THAN_OR_EQUAL_TO(paramName,lower);

  [returns_source]
  public static double GT(double value, double xLower, string paramName)
    => value.CompareTo(xLower) > 0 ? value
       : throw arg_check_errors.NOT_GREATER_THAN(paramName,xLower);

  [returns_source]
  public static double LE(double value, double upper, string paramName)
    => value.CompareTo(upper) <= 0 ? value
       : throw arg_check_errors.NOT_LESS_THAN_OR_EQUAL_TO(paramName,upper);

  [returns_source]
  public static double LT(double value, double xUpper, string paramName)
    => value.CompareTo(xUpper) < 0 ? value
       : throw arg_check_errors.NOT_LESS_THAN(paramName,xUpper);
 
  /// <summary>
  /// The decimal overloads mirror the double ones; decimal has no NaN, so the operator and
  /// CompareTo forms agree on every value.
  /// </summary>
  [returns_source]
  public static decimal NotNegative(decimal value, string paramName) 
    => value >= 0 ? value : throw arg_check_errors.NONNEGATIVE_NUMBER_WAS_EXPECTED(paramName);

  [returns_source]
  public static decimal Positive(decimal value, string paramName) 
    => value > 0 ? value : throw arg_check_errors.POSITIVE_NUMBER_WAS_EXPECTED(paramName);

  [returns_source]
  public static decimal InRange(decimal value, decimal from, decimal to, string paramName)
    => ordinal.IsBetween(value,from,to) ? value 
        : throw arg_check_errors.NOT_IN_RANGE(paramName,from,to);

  [returns_source]
  public static decimal GE(decimal value, decimal lower, string paramName)
    => value.CompareTo(lower) >= 0 ? value
       : throw arg_check_errors.NOT_GREATER_THAN_OR_EQUAL_TO(paramName,lower);

  [returns_source]
  public static decimal GT(decimal value, decimal xLower, string paramName)
    => value.CompareTo(xLower) > 0 ? value
       : throw arg_check_errors.NOT_GREATER_THAN(paramName,xLower);

  [returns_source]
  public static decimal LE(decimal value, decimal upper, string paramName)
    => value.CompareTo(upper) <= 0 ? value
       : throw arg_check_errors.NOT_LESS_THAN_OR_EQUAL_TO(paramName,upper);

  [returns_source]
  public static decimal LT(decimal value, decimal xUpper, string paramName)
    => value.CompareTo(xUpper) < 0 ? value
       : throw arg_check_errors.NOT_LESS_THAN(paramName,xUpper);
  
  /// <summary>
  /// TimeSpan.FromSeconds(-1) throws here, and Positive below also rejects TimeSpan.Zero. The error
  /// text still speaks of a number.
  /// </summary>
  [returns_source]
  public static TimeSpan NotNegative(TimeSpan value, string paramName) 
    => value >= TimeSpan.Zero ? value 
       : throw arg_check_errors.NONNEGATIVE_NUMBER_WAS_EXPECTED(paramName);

  [returns_source]
  public static TimeSpan Positive(TimeSpan value, string paramName) 
    => value > TimeSpan.Zero ? value 
               : throw arg_check_errors.POSITIVE_NUMBER_WAS_EXPECTED(paramName);

  [returns_source]
  public static TimeSpan InRange(TimeSpan value, 
         TimeSpan from, TimeSpan to, string paramName)
    => ordinal.IsBetween(value,from,to) ? value
          : throw arg_check_errors.NOT_IN_RANGE(paramName,from,to);

  [returns_source]
  public static TimeSpan GE(TimeSpan value, TimeSpan lower, string paramName)
    => value.CompareTo(lower) >= 0 ? value
       : throw arg_check_errors.NOT_GREATER_THAN_OR_EQUAL_TO(paramName,lower);

  [returns_source]
  public static TimeSpan GT(TimeSpan value, TimeSpan xLower, string paramName)
    => value.CompareTo(xLower) > 0 ? value
       : throw arg_check_errors.NOT_GREATER_THAN(paramName,xLower);

  [returns_source]
  public static TimeSpan LE(TimeSpan value, TimeSpan upper, string paramName)
    => value.CompareTo(upper) <= 0 ? value
       : throw arg_check_errors.NOT_LESS_THAN_OR_EQUAL_TO(paramName,upper);

  [returns_source]
  public static TimeSpan LT(TimeSpan value, TimeSpan xUpper, string paramName)
    => value.CompareTo(xUpper) < 0 ? value
       : throw arg_check_errors.NOT_LESS_THAN(paramName,xUpper);

  /// <summary>
  /// Comparison follows DateTime.CompareTo, which compares ticks and ignores Kind, so a local and a
  /// UTC value with equal ticks count as equal.
  /// </summary>
  [returns_source]
  public static DateTime InRange(DateTime value, DateTime from, DateTime to, string paramName)
    => ordinal.IsBetween(value,from,to) 
       ? value : throw arg_check_errors.NOT_IN_RANGE(paramName,from,to);

  [returns_source]
  public static DateTime GE(DateTime value, DateTime lower, string paramName)
    => value.CompareTo(lower) >= 0 ? value
       : throw arg_check_errors.NOT_GREATER_THAN_OR_EQUAL_TO(paramName,lower);

  [returns_source]
  public static DateTime GT(DateTime value, DateTime xLower, string paramName)
    => value.CompareTo(xLower) > 0 ? value
       : throw arg_check_errors.NOT_GREATER_THAN(paramName,xLower);

  [returns_source]
  public static DateTime LE(DateTime value, DateTime upper, string paramName)
    => value.CompareTo(upper) <= 0 ? value
       : throw arg_check_errors.NOT_LESS_THAN_OR_EQUAL_TO(paramName,upper);

  [returns_source]
  public static DateTime LT(DateTime value, DateTime xUpper, string paramName)
    => value.CompareTo(xUpper) < 0 ? value
       : throw arg_check_errors.NOT_LESS_THAN(paramName,xUpper);

// _PV

  /// <summary>
  /// Same as NN(T,string), parameter name is determined automatically
  /// </summary>
  public static T NN_PV<T>(T value)
    => arg_check.NN(value,ParamVar.Name(value));

  /// <summary>
  /// Like every _PV wrapper here, this forwards to the matching check and passes ParamVar.Name's
  /// result as paramName, so the exceptions thrown are those of the target overload.
  /// </summary>
  public static T[] NotNulls_PV<T>(T[] values)
    => arg_check.NotNulls(values,ParamVar.Name(values));

  [returns_source]
   public static T NotZero_PV<T>(T value) 
      where T : struct, IEquatable<T>
    => arg_check.NotZero(value,ParamVar.Name(value));

  [returns_source]
  public static T NotZeroB_PV<T>(T value) 
      where T : struct
    => arg_check.NotZeroB(value,ParamVar.Name(value));

  [returns_source]
   public static T NotNegative_PV<T>(T value) 
     where T : struct, IComparable<T>
    => arg_check.NotNegative(value,ParamVar.Name(value));

  [returns_source]
  public static T Positive_PV<T>(T value) 
    where T : struct, IComparable<T>
    => arg_check.Positive(value,ParamVar.Name(value));

  /// <summary>
  /// The range wrappers give ParamVar.Name a second, fixed text that the other wrappers do not; the
  /// range exception itself still comes from InRange.
  /// </summary>
  [returns_source] 
  public static T InRange_PV<T>(T value, T from, T to) 
      where T: struct, IComparable<T>
    => arg_check.InRange(value,from,to,
                         ParamVar.Name(value,"The value is out of range"));

  /// <summary>
  /// Because a non-generic int overload exists, int arguments bind to it rather than to the generic
  /// NotNegative_PV&lt;T&gt;.
  /// </summary>
  [returns_source]
  public static int NotNegative_PV(int value)
    => arg_check.NotNegative(value,ParamVar.Name(value));

  [returns_source]
  public static int Positive_PV(int value) 
    => arg_check.Positive(value,ParamVar.Name(value));

  [returns_source]
  public static int InRange_PV(int value, int from, int to)  
    => arg_check.InRange(value,from,to,
                         ParamVar.Name(value,"The number is out of range"));

  [returns_source]
  public static double NotNegative_PV(double value) 
    => arg_check.NotNegative(value,ParamVar.Name(value));

  [returns_source]
  public static double Positive_PV(double value)
    => arg_check.Positive(value,ParamVar.Name(value));

  [returns_source]
  public static double InRange_PV(double value, double from, double to)
    => arg_check.InRange(value,from,to,
                         ParamVar.Name(value,"The number is out of range"));

  [returns_source]
  public static decimal NotNegative_PV(decimal value) 
    => arg_check.NotNegative(value,ParamVar.Name(value));

  [returns_source]
  public static decimal Positive_PV(decimal value)
    => arg_check.Positive(value,ParamVar.Name(value));

  [returns_source]
  public static decimal InRange_PV(decimal value, decimal from, decimal to)
    => arg_check.InRange(value,from,to,
                             ParamVar.Name(value,"The number is out of range"));
  
  [returns_source]
  public static TimeSpan NotNegative_PV(TimeSpan value) 
    => arg_check.NotNegative(value,ParamVar.Name(value));

  [returns_source]
  public static TimeSpan Positive_PV(TimeSpan value) 
    => arg_check.Positive(value,ParamVar.Name(value));

  [returns_source]
  public static TimeSpan InRange_PV(TimeSpan value, TimeSpan from, TimeSpan to)
    => arg_check.InRange(value,from,to,
                        ParamVar.Name(value,"The timespan is out of range"));

  [returns_source]
  public static DateTime InRange_PV(DateTime value, DateTime from, DateTime to)
    => arg_check.InRange(value,from,to,
                         ParamVar.Name(value,"The date/time is out of range"));
} // arg_check
}
