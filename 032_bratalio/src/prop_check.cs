/*
 * Checks that a property's backing value has been set before returning it. A missing value throws
 * the InvalidOperationException from propcheck_errors. The overloads differ only in how the
 * property is named: a full name string, an object type plus the caller's member name, or the
 * accessor's MethodBase. Reference values use null as the unset marker, nullable values use
 * HasValue, and the IntBool forms use -1.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace bratalio
{

public static class prop_check
{
	[returns_source]
	public static T Initialized<T>(T value, string propertyFullName) where T: class
	{
		if(value is null)
		{
			throw propcheck_errors.PROPERTY_NOT_INITIALIZED(propertyFullName.NE(nameof(propertyFullName)));
		}
		
		return value;
	}

	[returns_source]
	public static T Initialized<T>(T value, Type objectType, [CallerMemberName]string propertyName = "") where T: class
	{
		if(value is null)
		{
			throw propcheck_errors.PROPERTY_NOT_INITIALIZED(objectType, propertyName.NE(nameof(propertyName)));
		}
		
		return value;
	}

	[returns_source]
	public static T Initialized<T>(T value, MethodBase propertyMethod) where T: class
	{
		if(value is null)
		{
			throw propcheck_errors.PROPERTY_NOT_INITIALIZED(propertyMethod.NN(nameof(propertyMethod)));
		}
		
		return value;
	}

	[returns_source]
	public static T InitializedNV<T>(T? value, string propertyFullName) where T: struct
	{
		if(!value.HasValue)
		{
			throw propcheck_errors.PROPERTY_NOT_INITIALIZED(propertyFullName.NE(nameof(propertyFullName)));
		}
		
		return value.Value;
	}

	[returns_source]
	public static T InitializedNV<T>(T? value, Type objectType, [CallerMemberName]string propertyName = "") where T: struct
	{
		if(!value.HasValue)
		{
			throw propcheck_errors.PROPERTY_NOT_INITIALIZED(objectType, propertyName.NE(nameof(propertyName)));
		}
		
		return value.Value;
	}

	[returns_source]
	public static T InitializedNV<T>(T? value, [req]MethodBase propertyMethod) where T: struct
	{
		if(!value.HasValue)
		{
			throw propcheck_errors.PROPERTY_NOT_INITIALIZED(propertyMethod.NN(nameof(propertyMethod)));
		}
		
		return value.Value;
	}

	[returns_source]
	public static bool InitializedIntBool(int value, string propertyFullName)
	{
		if(value != -1)
			return boolean.FromInt(value, true);
		else
			throw propcheck_errors.PROPERTY_NOT_INITIALIZED(propertyFullName.NE(nameof(propertyFullName)));
	}

	[returns_source]
	public static bool InitializedIntBool(int value, Type objectType, [CallerMemberName]string propertyName = "")
	{
		if(value != -1)
			return boolean.FromInt(value, true);
		else
			throw propcheck_errors.PROPERTY_NOT_INITIALIZED(objectType, propertyName.NE(nameof(propertyName)));
	}

	[returns_source]
	public static bool InitializedIntBool(int value, [req]MethodBase propertyMethod)
	{
		if(value != -1)
			return boolean.FromInt(value, true);
		else
			throw propcheck_errors.PROPERTY_NOT_INITIALIZED(propertyMethod.NN(nameof(propertyMethod)));
	}
}

}
