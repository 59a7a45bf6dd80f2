/*
 * Base-class form of property_nn: derived classes call the protected Get and Value from their
 * getters. this.GetType() puts the derived runtime type, not property_nn_base, into the error
 * message.
 */
using System.Runtime.CompilerServices;

namespace bratalio {
public abstract class property_nn_base 
{
	[strict_result]
  protected T Get<T>(T value,
         [CallerMemberName] string propertyName = "") where T: class
      => value ?? throw propcheck_errors.PROPERTY_NOT_INITIALIZED(this.GetType(),propertyName);

	[strict_result]
  protected T Value<T>(System.Nullable<T> nullableValue,
         [CallerMemberName] string propertyName = "") where T: struct
      => nullableValue ?? throw propcheck_errors.PROPERTY_NOT_INITIALIZED(this.GetType(),propertyName);
    
  /// <summary>
  /// name_auto and name_auto_n return the calling member's name through CallerMemberName.
  /// </summary>
  public static string name_auto([CallerMemberName]string propertyName = "")
  	=> propertyName;

  public static string name_auto_n([CallerMemberName]string propertyName = "")
  	=> propertyName;

} // property_nn_base
}
