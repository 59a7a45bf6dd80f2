/*
 * Gathers reflection helpers over System.Type: type identity, derivation and interface checks,
 * instance creation through constructor lookup by argument, reading a single custom attribute, and
 * predicates that sort the built-in numeric types. Most overloads are thin generic or
 * default-argument wrappers around one core method. The actual rules live in IsTypeOf,
 * CreateInstanceUsingVisibilityFlags and GetAttribute.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;

namespace CommonHelpers
{
  /// <summary>
  /// Helpers related to standard .NET types.
  /// </summary>
  public static class HType
  {
    #region Operations

    public static bool IsTypeOf<TComparand>( Type type )
    {
      return IsTypeOf( type, typeof( TComparand ) );
    }

    /// <summary>
    /// True for the same type or a class derived from it. IsSubclassOf ignores interfaces, so
    /// IsTypeOf(typeof(ArgumentNullException), typeof(Exception)) is true but
    /// IsTypeOf(typeof(string), typeof(IComparable)) is false.
    /// </summary>
    public static bool IsTypeOf( this Type type, Type comparandType )
    {
      HArgChecking.VerifyNotNulls( type, comparandType );

      return type == comparandType || type.IsSubclassOf( comparandType );
    }

    /// <summary>
    /// Uses the runtime type of value, so an object held in an object variable is judged by what it
    /// actually is. A null value gives false rather than throwing.
    /// </summary>
    public static bool IsValueOf( this object? value, Type comparandType )
    {
      HArgChecking.VerifyNotNull( comparandType );

      return value != null && IsTypeOf( value.GetType(), comparandType );
    }

    public static bool ImplementsInterface( Type type, Type interfaceType )
    {
      HArgChecking.VerifyNotNulls( type, interfaceType );
      // Rejects an interface as the tested type and a class as interfaceType, so IsAssignableFrom
      // below can only answer the implementation question.
      if( type.IsInterface || !interfaceType.IsInterface ) throw new ArgumentException();

      return interfaceType.IsAssignableFrom( type );
    }
    public static bool ImplementsInterface<I>( Type type )
    {
      return ImplementsInterface( type, typeof( I ) );
    }

    /// <remarks>
    /// Returns <c>false</c> if <i>comparandTypes</i> is empty.
    /// </remarks>
    public static bool IsOneOf( Type type, params Type[] comparandTypes )
    {
      HArgChecking.VerifyNotNull( type );
      HArgChecking.VerifyNotNulls( comparandTypes );

      // an enumeration with a condition is used to improve readability of the code in the calling method
      return !HOps.ForEach( comparandTypes, ct => !IsTypeOf( type, ct ) );
    }
    /// <remarks>
    /// Returns <c>false</c> if <i>comparandTypes</i> is empty.
    /// </remarks>
    public static bool IsOneOf<T>( params Type[] comparandTypes )
    {
      return IsOneOf( typeof( T ), comparandTypes );
    }

    /// <remarks>
    /// Returns <c>false</c> if <i>comparandTypes</i> is empty.
    /// </remarks>
    public static bool IsValueOneOf( object? value, params Type[] comparandTypes )
    {
      // HArgChecking.VerifyNotNull returns if value is not null
      HArgChecking.VerifyNotNull( value );
      HArgChecking.VerifyNotNulls( comparandTypes );

      // an enumeration with a condition is used to improve readability of the code in the calling method
      return !HOps.ForEach( comparandTypes, ct => !IsValueOf( value, ct ) );
    }

    public static object CreateInstance( Type type )
    {
      return CreateInstance( type, (object?[]?)null );
    }
    /// <summary>
    /// Only public instance constructors are considered; a null parameter array becomes an empty
    /// one, which selects the parameterless constructor.
    /// </summary>
    public static object CreateInstance( Type type, [HOptional] params object?[]? parameters )
    {
      return CreateInstanceUsingVisibilityFlags( type, BindingFlags.Public, parameters );
    }
    public static T CreateInstance<T>()
    {
      return (T)CreateInstance( typeof( T ) );
    }
    public static T CreateInstance<T>( [HOptional] params object?[]? parameters )
    {
      return (T)CreateInstance( typeof( T ), parameters );
    }

    public static object CreateInstanceUsingVisibilityFlags( Type type, BindingFlags visibilityFlags )
    {
      return CreateInstanceUsingVisibilityFlags( type, visibilityFlags, (object?[]?)null );
    }
    public static object CreateInstanceUsingVisibilityFlags( Type type, BindingFlags visibilityFlags, [HOptional] params object?[]? parameters )
    {
      // visibilityFlags decides which constructors are visible: BindingFlags.NonPublic alone skips
      // public ones, so both flags are needed to reach either kind. The constructor is then chosen
      // by the runtime types of the parameters.
      return type.InvokeMember(
        null,
        visibilityFlags | BindingFlags.Instance | BindingFlags.CreateInstance,
        null,
        null,
        parameters ?? new object[0] );
    }
    public static T CreateInstanceUsingVisibilityFlags<T>( BindingFlags visibilityFlags )
    {
      return (T)CreateInstanceUsingVisibilityFlags( typeof( T ), visibilityFlags );
    }
    public static T CreateInstanceUsingVisibilityFlags<T>( BindingFlags visibilityFlags, [HOptional] params object?[]? parameters )
    {
      return (T)CreateInstanceUsingVisibilityFlags( typeof( T ), visibilityFlags, parameters );
    }

    public static Attribute? GetAttribute( Type type, Type attributeType )
    {
      HArgChecking.VerifyNotNulls( type, attributeType );
      HArgChecking.VerifyTypeOf<Attribute>( attributeType );

      // inherit is false, so attributes declared only on a base class are not found.
      Attribute[] attributes = (Attribute[])type.GetCustomAttributes( attributeType, false );

      switch( attributes.Length ) {
        case 0:
          return null;
        case 1:
          return attributes[0];
        default:
          // More than one matching attribute is treated as an error instead of returning the
          // first, so IsMarkedWithAttribute also throws in that case.
          throw HInvOpExceptionCreator.Create(
            "Multiple attribute of type \"{0}\" on type \"{1}\".", attributeType, type );
      }
    }
    public static TAttribute? GetAttribute<TAttribute>( Type type )
      where TAttribute : Attribute
    {
      return (TAttribute?)GetAttribute( type, typeof( TAttribute ) );
    }

    public static bool IsMarkedWithAttribute( Type type, Type attributeType )
    {
      return GetAttribute( type, attributeType ) != null;
    }

    [SuppressMessage( "Microsoft.Usage", "CA2207:InitializeValueTypeStaticFieldsInline" )]
    static HType()
    {
      CommonHelpers_Core.Access();
    }

    #endregion
    #region Predicates

    public static bool IsStdValue( this Type type )
    {
      HArgChecking.VerifyNotNull( type );

      // Any type whose TypeCode is not Object counts: primitives, String, Decimal, DateTime and
      // enums (which report their underlying code). int? gives Object and so returns false.
      return Type.GetTypeCode( type ) != TypeCode.Object;
    }

    public static bool IsIntegral( Type type )
    {
      HArgChecking.VerifyNotNull( type );

      return HOps.IsOneOf( type,
        typeof( sbyte ),
        typeof( Int16 ),
        typeof( Int32 ),
        typeof( Int64 ),
        typeof( Byte ),
        typeof( UInt16 ),
        typeof( UInt32 ),
        typeof( UInt64 ),
        typeof( Char ) );
    }
    public static bool IsIntegralNumber( this Type type )
    {
      HArgChecking.VerifyNotNull( type );

      // Char is in the IsIntegral list but is not a number, so it is removed here.
      return IsIntegral( type ) && type != typeof( Char );
    }
    public static bool IsIntegralSignedNumber( this Type type )
    {
      HArgChecking.VerifyNotNull( type );

      return HOps.IsOneOf( type,
        typeof( sbyte ),
        typeof( Int16 ),
        typeof( Int32 ),
        typeof( Int64 ) );
    }
    public static bool IsIntegralUnsignedNumber( this Type type )
    {
      HArgChecking.VerifyNotNull( type );

      return HOps.IsOneOf( type,
        typeof( Byte ),
        typeof( UInt16 ),
        typeof( UInt32 ),
        typeof( UInt64 ) );
    }

    public static bool IsStdNumber( Type type )
    {
      HArgChecking.VerifyNotNull( type );

      // Floating and decimal types count as signed, and Char is in neither list, so typeof(double)
      // gives true and typeof(char) gives false.
      return IsStdSignedNumber( type ) || IsStdUnsignedNumber( type );
    }
    public static bool IsStdSignedNumber( Type type )
    {
      HArgChecking.VerifyNotNull( type );

      return IsIntegralSignedNumber( type ) || HOps.IsOneOf( type,
        typeof( Single ),
        typeof( Double ),
        typeof( Decimal ) );
    }
    public static bool IsStdUnsignedNumber( Type type )
    {
      return IsIntegralUnsignedNumber( type );
    }

    public static bool IsNullable( Type type )
    {
      HArgChecking.VerifyNotNull( type );

      // Also true for the open definition typeof(Nullable<>), since it is itself generic and its
      // definition is itself. typeof(int?) gives true and typeof(string) gives false.
      return type.IsGenericType && type.GetGenericTypeDefinition().Equals( typeof( Nullable<> ) );
    }

    #endregion
  }
}
