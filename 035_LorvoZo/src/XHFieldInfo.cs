using System;
using System.Reflection;

namespace LorvoZo
{
  /// <summary>
  /// Field information helper methods.
  /// </summary>
  public static class XHFieldInfo
  {

    /// <summary>
    /// Returns static field's value for the given type and field name.
    /// </summary>
    /// <param name="type">The type.</param>
    /// <param name="fieldName">Name of the field.</param>
    /// <returns>Field value.</returns>
    public static object GetStaticValue( Type type, string fieldName )
    {
      // Only public static fields are visible through this overload.
      return GetStaticValueUsingVisibilityFlags( type, fieldName, BindingFlags.Public );
    }

    /// <summary>
    /// Sets the static field's value for the given type and field name.
    /// </summary>
    /// <param name="type">The type.</param>
    /// <param name="fieldName">Name of the field.</param>
    /// <param name="value">The value.</param>
    public static void SetStaticValue( Type type, string fieldName, object value )
    {
      // Only public static fields can be set through this overload.
      SetStaticValueUsingVisibilityFlags( type, fieldName, BindingFlags.Public, value );
    }

    /// <summary>
    /// Returns instance field's value for the given type and field name.
    /// </summary>
    /// <param name="obj">The object.</param>
    /// <param name="fieldName">Name of the field.</param>
    /// <returns>Field value.</returns>
    public static object GetInstanceValue( object obj, string fieldName )
    {
      return GetInstanceValueUsingVisibilityFlags( obj, fieldName, BindingFlags.Public );
    }

    /// <summary>
    /// Sets the instance field's value for the given type and field name.
    /// </summary>
    /// <param name="obj">The object.</param>
    /// <param name="fieldName">Name of the field.</param>
    /// <param name="value">The value.</param>
    public static void SetInstanceValue( object obj, string fieldName, object value )
    {
      SetInstanceValueUsingVisibilityFlags( obj, fieldName, BindingFlags.Public, value );
    }

    /// <summary>
    /// Returns static field's value for the given type and field name using
    /// the binding flags contained in visibilityFlags.
    /// </summary>
    /// <param name="type">The type.</param>
    /// <param name="fieldName">Name of the field.</param>
    /// <param name="visibilityFlags">The visibility flags.</param>
    /// <returns>Field value.</returns>
    public static object GetStaticValueUsingVisibilityFlags( Type type, string fieldName, BindingFlags visibilityFlags )
    {
      // The caller's flags are combined with Static and GetField, so visibilityFlags need only
      // select public or non-public; a missing field throws MissingFieldException.
      return type.InvokeMember( fieldName,
                              visibilityFlags |
                              BindingFlags.Static |
                              BindingFlags.GetField,
                              null, null, new object[ 0 ] );
    }

    /// <summary>
    /// Sets the static field's value for the given type and field name using
    /// the binding flags contained in visibilityFlags.
    /// </summary>
    /// <param name="type">The type.</param>
    /// <param name="fieldName">Name of the field.</param>
    /// <param name="visibilityFlags">The visibility flags.</param>
    /// <param name="value">The value.</param>
    public static void SetStaticValueUsingVisibilityFlags( Type type, string fieldName, BindingFlags visibilityFlags, object value )
    {
      // One argument is passed for SetField; the value must be assignable to the field's type or
      // InvokeMember throws.
      type.InvokeMember( fieldName,
                       visibilityFlags |
                       BindingFlags.Static |
                       BindingFlags.SetField,
                       null, null, new object[] { value } );
    }

    /// <summary>
    /// Returns instance field's value for the given type and field name using
    /// the binding flags contained in visibilityFlags.
    /// </summary>
    /// <param name="obj">The object.</param>
    /// <param name="fieldName">Name of the field.</param>
    /// <param name="visibilityFlags">The visibility flags.</param>
    /// <returns>Field value.</returns>
    public static Object GetInstanceValueUsingVisibilityFlags( object obj, string fieldName, BindingFlags visibilityFlags )
    {
      // The lookup uses the runtime type of obj, not a declared type.
      return obj.GetType().InvokeMember( fieldName,
                               visibilityFlags |
                               BindingFlags.Instance |
                               BindingFlags.GetField,
                               null, obj, new object[ 0 ] );
    }

    /// <summary>
    /// Sets the instance field's value for the given type and field name using
    /// the binding flags contained in visibilityFlags.
    /// </summary>
    /// <param name="obj">The object.</param>
    /// <param name="fieldName">Name of the field.</param>
    /// <param name="visibilityFlags">The visibility flags.</param>
    /// <param name="value">The value.</param>
    public static void SetInstanceValueUsingVisibilityFlags( object obj, string fieldName, BindingFlags visibilityFlags, object value )
    {
      // The runtime type of obj is used; for a boxed struct the change lands in the box, not in a
      // copy the caller holds elsewhere.
      obj.GetType().InvokeMember( fieldName,
                        visibilityFlags |
                        BindingFlags.Instance |
                        BindingFlags.SetField,
                        null, obj, new object[] { value } );
    }

    static XHFieldInfo()
    {
      // Static constructor touches the library's core access point before any member of this class
      // is used.
      LorvoZo_Core.Access();
    }
  }
}
