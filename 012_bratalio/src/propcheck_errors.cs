/*
 * Builds the InvalidOperationException reported when a property read finds no value. It names the
 * property either by a full name, by object type plus property name, or by a getter's MethodBase.
 */
using System;
using System.Runtime.CompilerServices;

namespace bratalio {
public static class propcheck_errors 
{
  public static InvalidOperationException PROPERTY_NOT_INITIALIZED(string propertyFullName)
      => e_invalid_operation.New("Property is not initialized: {0}",propertyFullName);

  /// <summary>
  /// {0} is the object type and {1} the property name, so the text reads "Property Total of the
  /// object Shop.Order is not initialized".
  /// </summary>
  public static InvalidOperationException PROPERTY_NOT_INITIALIZED(Type objectType, string propertyName)
      => e_invalid_operation.New("Property {1} of the object {0} is not initialized",objectType,propertyName);

  /// <summary>
  /// When propertyName is left out, CallerMemberName fills it with the calling member's name, so a
  /// property getter calling this gets its own property name.
  /// </summary>
  public static InvalidOperationException PROPERTY_NOT_INITIALIZED_Auto(Type objectType,[CallerMemberName] string propertyName = "")
      => e_invalid_operation.New("Property {1} of the object {0} is not initialized",objectType,propertyName);

  /// <summary>
  /// Joins the declaring type's full name and the method's Name with a dot, e.g. type A.B and
  /// method Load give "A.B.Load".
  /// </summary>
  public static InvalidOperationException PROPERTY_NOT_INITIALIZED([req] System.Reflection.MethodBase propertyGetMethod)
      => propcheck_errors.PROPERTY_NOT_INITIALIZED(
                              $"{propertyGetMethod.DeclaringType.FullName}.{propertyGetMethod.Name}");
} // propcheck_errors
}
