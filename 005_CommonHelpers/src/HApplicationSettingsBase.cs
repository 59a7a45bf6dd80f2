/*
 * Gives a settings subclass values for its properties. GetValue returns the stored value when
 * actual values are being read and that value is non-null. Otherwise it falls back to the
 * property's DefaultSettingValueAttribute string, parsed by the property type's public static
 * Parse(string). Constructor probes the properties first in default mode, then, unless defaults
 * are requested, in stored-value mode. If the stored-value probe throws, the exception is kept in
 * InitializationException and default mode is restored. Subclasses must override ActualType and
 * ProbeValues; the base versions throw NotSupportedException.
 */
using System;
using System.Runtime.CompilerServices;
using System.Reflection;
using System.Configuration;


namespace CommonHelpers
{
public class HApplicationSettingsBase: ApplicationSettingsBase
{
  private enum ValueSource
  {
    Default,
    Storage,
    Field
  }

  /// <summary>
  /// Chooses between stored and default values in GetValue; Prepare sets it before each probe.
  /// </summary>
  private bool _ReadActualValues_;
  private Exception _InitializationException_;

  public Exception InitializationException { get { return _InitializationException_; } }

  public T GetValue<T>( MethodBase getMethod )
  {
    if (_ReadActualValues_)
    {
      string propertyName = HPropertyInfo.ExtractNameByGetMethod( getMethod );
      // A null stored value is treated as absent, so the attribute default is used instead.
      object storedValue = this[propertyName];

      if (storedValue != null)
        return (T)storedValue;
    }

    string defValStr = GetDefaultValueString( getMethod );

    T result;

    // A property without a DefaultSettingValueAttribute yields default(T), for example 0 for int
    // or null for a reference type.
    if (defValStr == null)
      result = default(T);
    else
      result = (T)Parse<T>( getMethod, defValStr );

    return result;
  }

  public void SetValue( MethodBase setMethod, object value )
  {
    this[HPropertyInfo.ExtractNameBySetMethod( setMethod )] = value;
  }

  //---------------------------------------------------------------------------

  [MethodImpl( MethodImplOptions.NoInlining )]
  public void ProbeValue( object value )
  {}

  //---------------------------------------------------------------------------

  protected virtual Type ActualType { get { throw new NotSupportedException(); } }

  protected virtual void ProbeValues()
  {
    throw new NotSupportedException();
  }

  /// <summary>
  /// Defaults are probed first so that a failure there propagates to the caller. Only then are
  /// stored values tried, and a failure with them falls back to default mode.
  /// </summary>
  protected void Constructor( bool useDefaultValues )
  {
    Prepare( true );

    if (!useDefaultValues)
    {
      if (!Prepare( false ))
        Prepare( true );
    }
  }

  static HApplicationSettingsBase()
  {
    CommonHelpers_Plus.Access();
  }

  public HApplicationSettingsBase()
  {
  }

  private bool Prepare( bool useDefaultValues )
  {
    _ReadActualValues_ = !useDefaultValues;

    try
    {
      ProbeValues();
    }
    catch (Exception e)
    {
      // Errors while probing defaults are rethrown; only the stored-value probe records its
      // exception and reports false.
      if (useDefaultValues)
        throw;

      _InitializationException_ = e;
      return false;
    }

    return true;
  }

  private string GetDefaultValueString( MethodBase getMethod )
  {
    string propertyName = HPropertyInfo.ExtractNameByGetMethod( getMethod );
    PropertyInfo propInfo = ActualType.GetProperty( propertyName );

    object[] attributes = propInfo.GetCustomAttributes( typeof( DefaultSettingValueAttribute ), false );

    // Two or more DefaultSettingValueAttribute entries on one property are rejected rather than
    // picking one.
    if (attributes.Length > 1)
      throw HOpFailedExceptionCreator.Create( "Ambigous default value of application settings property: \"{0}\".", propertyName );

    return attributes.Length == 0 ? null : ((DefaultSettingValueAttribute)attributes[0]).Value;
  }

  private static object Parse<T>( MethodBase getMethod, string valueString )
  {
    // For T = int and the default string "5", this finds int.Parse(string) and the invoke returns
    // the boxed 5.
    MethodInfo parseMethod = typeof( T ).GetMethod( "Parse",
      BindingFlags.Static | BindingFlags.Public | BindingFlags.InvokeMethod, null,
      new Type[] {typeof( string )}, null );

    if (parseMethod == null)
      throw HOpFailedExceptionCreator.Create( "Necessary static method \"Parse\" of type \"{0}\" is not found." +
        "\n(Application settings property: \"{1}\".)", typeof( T ), HPropertyInfo.ExtractNameByGetMethod( getMethod ) );

    return parseMethod.Invoke( null, new object[] {valueString} );
  }
}
}
