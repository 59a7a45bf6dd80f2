using System;
using System.Configuration;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace LorvoZo
{
  /// <summary>
  /// Base of application settings whose properties pass their own accessor (MethodBase) to
  /// GetValue and SetValue. Defaults come from DefaultSettingValueAttribute, parsed by the property
  /// type's public static Parse(string). The derived class reads every property in ProbeValues: if
  /// the stored values fail there, the exception is kept in InitializationException and the
  /// defaults are used.
  /// </summary>
  public class XHApplicationSettingsBase : ApplicationSettingsBase
  {
    private bool _ReadActualValues_;
    private Exception _InitializationException_;

    static XHApplicationSettingsBase()
    {
      LorvoZo_Windows.Access();
    }

    public XHApplicationSettingsBase()
    {
    }

    public Exception InitializationException { get { return _InitializationException_; } }

    /// <summary>
    /// The stored value while actual values are read and one is stored; else the declared default
    /// (default(T) without DefaultSettingValueAttribute).
    /// </summary>
    public T GetValue<T>( MethodBase getMethod )
    {
      string propertyName = XHPropertyInfo.ExtractNameByGetMethod( getMethod );

      if( _ReadActualValues_ )
      {
        object storedValue = this[propertyName];
        if( storedValue != null )
          return (T)storedValue;
      }

      object[] attributes = ActualType.GetProperty( propertyName ).GetCustomAttributes( typeof(DefaultSettingValueAttribute), false );
      if( attributes.Length == 0 )
        return default(T);

      MethodInfo parseMethod = typeof(T).GetMethod( "Parse", BindingFlags.Static | BindingFlags.Public, null, new[] { typeof(string) }, null );
      if( parseMethod == null )
        throw XHOpFailedExceptionCreator.Create( "Necessary static method \"Parse\" of type \"{0}\" is not found.\n(Application settings property: \"{1}\".)",
          typeof(T), propertyName );

      return (T)parseMethod.Invoke( null, new object[] { ( (DefaultSettingValueAttribute)attributes[0] ).Value } );
    }

    public void SetValue( MethodBase setMethod, object value )
    {
      this[XHPropertyInfo.ExtractNameBySetMethod( setMethod )] = value;
    }

    /// <summary>
    /// Takes a property's value so that reading it happens in ProbeValues.
    /// </summary>
    [MethodImpl( MethodImplOptions.NoInlining )]
    public void ProbeValue( object value )
    {
    }

    /// <summary>
    /// The derived type, whose properties hold the default values.
    /// </summary>
    protected virtual Type ActualType { get { throw new NotSupportedException(); } }

    /// <summary>
    /// Reads every property (through ProbeValue); an exception here decides whether the stored
    /// values are kept.
    /// </summary>
    protected virtual void ProbeValues()
    {
      throw new NotSupportedException();
    }

    /// <summary>
    /// Probing the defaults must succeed; the stored values are then tried unless useDefaultValues
    /// is set, and on failure the defaults are kept.
    /// </summary>
    protected void Constructor( bool useDefaultValues )
    {
      Prepare( true );

      if( !useDefaultValues && !Prepare( false ) )
        Prepare( true );
    }

    private bool Prepare( bool useDefaultValues )
    {
      _ReadActualValues_ = !useDefaultValues;

      try
      {
        ProbeValues();
      }
      catch( Exception e )
      {
        if( useDefaultValues )
          throw;

        _InitializationException_ = e;
        return false;
      }

      return true;
    }
  }
}
