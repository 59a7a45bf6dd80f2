/*
 * Builds the argument exceptions thrown by arg_check, one factory per failed rule. Each passes
 * paramName to the exception, and the null, zero, sign and range factories also prefix the message
 * with PN's bracketed name.
 */
using System;
using System.Runtime.CompilerServices;

namespace bratalio {

public static class arg_check_errors 
{
  /// <summary>
  /// PN gives "[count] " for "count" and an empty string for null or "", since the lifted ?.Length
  /// &gt; 0 test is false for null. Messages then read "[count] A positive number was expected" or
  /// just the rule text.
  /// </summary>
  public static string PN(string paramName)
    => paramName?.Length > 0 ? $"[{paramName}] " : "";

  /// <summary>
  /// Declared as ArgumentException but builds an ArgumentNullException, a subtype, so a catch for
  /// either type receives it.
  /// </summary>
  public static ArgumentException ARRAY_OF_NOT_NULL_VALUES_WAS_EXPECTED(string paramName)
    => e_argument_null.NewWith(paramName,
                   "{0}An array argument cannot contain null item(s)",PN(paramName));

  public static ArgumentOutOfRangeException NONZERO_VALUE_WAS_EXPECTED(string paramName)
    => e_argument_outofrange.NewWith(paramName,"{0}A non-zero value was expected",PN(paramName));

  public static ArgumentOutOfRangeException NONNEGATIVE_NUMBER_WAS_EXPECTED(string paramName)
    => e_argument_outofrange.NewWith(paramName,"{0}A non-negative number was expected",PN(paramName));

  public static ArgumentOutOfRangeException POSITIVE_NUMBER_WAS_EXPECTED(string paramName)
    => e_argument_outofrange.NewWith(paramName,"{0}A positive number was expected",PN(paramName));

  public static ArgumentOutOfRangeException NOT_IN_RANGE(string paramName, object from, object to)
    => e_argument_outofrange.NewWith(paramName,"{0}Argument is out of value range ({1},{2})",PN(paramName),from,to);

  
  /// <summary>
  /// The four single-bound factories format only the bound into the text, with no PN prefix; the
  /// name reaches the exception through paramName alone.
  /// </summary>
  public static ArgumentOutOfRangeException NOT_GREATER_THAN_OR_EQUAL_TO(string paramName,object lower)
    => e_argument_outofrange.NewWith(paramName,"Argument value should be greater or equal to {0}",lower);


  public static ArgumentOutOfRangeException NOT_GREATER_THAN(string paramName,object xLower)
    => e_argument_outofrange.NewWith(paramName,"Argument value should be greater than {0}",xLower);


  public static ArgumentOutOfRangeException NOT_LESS_THAN_OR_EQUAL_TO(string paramName,object lower)
    => e_argument_outofrange.NewWith(paramName,"Argument value should be less than or equal to {0}",lower);


  public static ArgumentOutOfRangeException NOT_LESS_THAN(string paramName,object xUpper)
    => e_argument_outofrange.NewWith(paramName,"Argument value should be less than {0}",xUpper);

} // arg_check_errors
}
