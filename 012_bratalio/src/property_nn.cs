/*
 * Lets a property getter return a backing value or throw when it is still empty: Get covers
 * references and Value covers Nullable structs. CallerMemberName supplies the property name and
 * obj.GetType() the runtime type for the message.
 */
using System;
using System.Runtime.CompilerServices;

namespace bratalio {
public static class property_nn
{
	[strict_result]
  public static T Get<T>(object obj, T value,
         [CallerMemberName] string getMethodName = "") where T: class
      => value ?? throw propcheck_errors.PROPERTY_NOT_INITIALIZED(obj.GetType(),getMethodName);

	[strict_result]
  public static T Value<T>(object obj, Nullable<T> nullableValue,
         [CallerMemberName] string getMethodName = "") where T: struct
      => nullableValue ?? throw propcheck_errors.PROPERTY_NOT_INITIALIZED(obj.GetType(),getMethodName);
    
  /// <summary>
  /// NameAuto and NameAutoN both return the name of the member they are called from.
  /// </summary>
  public static string NameAuto([CallerMemberName]string propertyName = "")
  	=> propertyName;

  public static string NameAutoN([CallerMemberName] string propertyName = "")
  	=> propertyName;

} // property_nn
}
