/*
 * Resolves property names from accessor methods and reads or writes static and instance property
 * values through Type.InvokeMember. The four short get/set methods fix the visibility to
 * BindingFlags.Public and forward to the UsingVisibilityFlags variants. Those variants add Static
 * or Instance together with GetProperty or SetProperty, so callers pass only Public and/or
 * NonPublic.
 */
using System;
using System.Reflection;

namespace LorvoZo
{
  /* -------------------------------------------------------------------------------------------------------------------- */


  // Класс XHPropertyInfo.
  public static class XHPropertyInfo
  {
    // Статические методы определения имени свойства.
    public static string ExtractNameByGetMethod(MethodBase getMethod)
    {
      if(Object.ReferenceEquals(getMethod, null))
        throw new ArgumentNullException();
      
      string methodName = getMethod.Name;
      // The name must start with the accessor prefix and have at least one character after it:
      // "get_Count" yields "Count", while "get_" or "GetCount" throw ArgumentException.
      if(!methodName.StartsWith("get_") || methodName.Length <= "get_".Length)
        throw new ArgumentException("Method is not a \"get\"-method of the property.");

      return methodName.Substring("get_".Length);
    }


    public static string ExtractNameBySetMethod(MethodBase setMethod)
    {
      if(Object.ReferenceEquals(setMethod, null))
        throw new ArgumentNullException();
      
      string methodName = setMethod.Name;
      // Same rule as the getter check with the "set_" prefix: "set_Text" yields "Text".
      if(!methodName.StartsWith("set_") || methodName.Length <= "set_".Length)
        throw new ArgumentException("Method is not a \"set\"-method of the property.");

      return methodName.Substring("set_".Length);
    }


    // Статические методы, использующие флаги видимости BindingFlags.Public.
    public static object GetStaticValue(Type type, string propertyName)
    {
      return GetStaticValueUsingVisibilityFlags(type, propertyName, BindingFlags.Public);
    }


    public static void SetStaticValue(Type type, string propertyName, object value)
    {
      SetStaticValueUsingVisibilityFlags(type, propertyName, BindingFlags.Public, value);
    }


    public static object GetInstanceValue(object obj, string propertyName)
    {
      return GetInstanceValueUsingVisibilityFlags(obj, propertyName, BindingFlags.Public);
    }


    public static void SetInstanceValue(object obj, string propertyName, object value)
    {
      SetInstanceValueUsingVisibilityFlags(obj, propertyName, BindingFlags.Public, value);
    }


    // Статические методы, использующие заданные флаги видимости.
    public static object GetStaticValueUsingVisibilityFlags(Type type, string propertyName, BindingFlags visibilityFlags)
    {
      // A null target with BindingFlags.Static reads the static property, and the empty argument
      // array matches a property without index parameters; if visibilityFlags holds neither Public
      // nor NonPublic, no member can bind.
      return type.InvokeMember(propertyName, visibilityFlags | BindingFlags.Static | BindingFlags.GetProperty, null, null, new object[0]);
    }


    public static void SetStaticValueUsingVisibilityFlags(Type type, string propertyName, BindingFlags visibilityFlags, object value)
    {
      type.InvokeMember(propertyName, visibilityFlags | BindingFlags.Static | BindingFlags.SetProperty, null, null, new object[] { value });
    }


    public static object GetInstanceValueUsingVisibilityFlags(object obj, string propertyName, BindingFlags visibilityFlags)
    {
      // The runtime type of obj is searched, so properties declared on a derived type are found; a
      // null obj fails on GetType before any lookup.
      return obj.GetType().InvokeMember(propertyName, visibilityFlags | BindingFlags.Instance | BindingFlags.GetProperty, null, obj, new object[0]);
    }


    public static void SetInstanceValueUsingVisibilityFlags(object obj, string propertyName, BindingFlags visibilityFlags, object value)
    {
      obj.GetType().InvokeMember(propertyName, visibilityFlags | BindingFlags.Instance | BindingFlags.SetProperty, null, obj, new object[] { value });
    }


    // Статический конструктор.
    static XHPropertyInfo()
    {
      // Runs once before the first use of any member, so LorvoZo_Core.Access is reached before
      // these helpers do their work.
      LorvoZo_Core.Access();
    }
  }
} // namespace LorvoZo
