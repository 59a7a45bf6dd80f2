/*
 * Lets a derived settings class read each setting either from its DefaultSettingValueAttribute
 * text or from the stored settings value, switching through one volatile flag. A derived class
 * overrides ActualType and ProbeValues and calls Constructor. Constructor probes once in default
 * mode and, unless told to use defaults, again reading stored values. If that second probe fails,
 * its exception is kept in InitializationException and the object returns to default mode.
 */
using System;
using System.Configuration;
using System.Globalization;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace bratalio
{
    public abstract class ApplicationSettingsBase : global::System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// Set by Prepare and read by GetValue; true means the base indexer is consulted before the
        /// attribute text.
        /// </summary>
        private volatile bool _readActualValues;

        /// <summary>
        /// Holds the exception from a failed stored-values probe; stays null when that probe
        /// succeeds or is never attempted.
        /// </summary>
        private volatile Exception _initializationException;

        [volatile_access]
        public Exception InitializationException
        {
            get { return _initializationException; }
        }

        /// <summary>
        /// propertyName defaults to the calling member's name, so a property getter can call
        /// GetValue&lt;int&gt;() with no argument. A non-null stored value is cast straight to T. A
        /// null one, or default mode, falls back to the attribute text. A missing property or
        /// attribute gives default(T).
        /// </summary>
        public T GetValue<T>([CallerMemberName] string propertyName = "")
        {
            string defaultValueString;
            str_argcheck.NE(propertyName, nameof(propertyName));

            if (_readActualValues)
            {
                object value = this[propertyName];
                if (value != null)
                    return (T)value;
            }

            defaultValueString = GetDefaultValueString(propertyName);
            return defaultValueString is not null ? (T)Parse<T>(propertyName, defaultValueString) : default;
        }

        public void SetValue(object value, [CallerMemberName] string propertyName = "") =>
        this[str_argcheck.NE(propertyName, nameof(propertyName))] = value;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ProbeValue(object value)
        {
        }

        /// <summary>
        /// Both members throw unless overridden, so a derived class must supply them before
        /// Constructor or any default-value lookup runs.
        /// </summary>
        protected virtual Type ActualType { get { throw new NotSupportedException(); } }

        protected virtual void ProbeValues() { throw new NotSupportedException(); }

        /// <summary>
        /// Prepare(true) runs first and lets its exceptions escape, so the defaults must always
        /// probe without error. When the stored-values probe fails, Prepare(true) runs again to put
        /// the flag back to default mode.
        /// </summary>
        protected void Constructor(bool useDefaultValues)
        {
            Prepare(true);
            if (!useDefaultValues)
            { 
                if (!Prepare(false))
                    Prepare(true);
            }
        }

        private bool Prepare(bool useDefaultValues)
        {
            _readActualValues = !useDefaultValues;

            try
            {
                ProbeValues();
            }
            catch (Exception exception)
            {
                // Only a failure in stored-values mode is swallowed and recorded; in default mode
                // it is rethrown.
                if (useDefaultValues)
                    throw;

                _initializationException = exception;
                return false;
            }

            return true;
        }

        private string GetDefaultValueString(string propertyName)
        {
            PropertyInfo ownerPropertyInfo;
            object[] defaultValueAttributes;

            ownerPropertyInfo = ActualType.GetProperty(propertyName);

            if (ownerPropertyInfo == null)
                return null;

            defaultValueAttributes = ownerPropertyInfo.GetCustomAttributes(typeof(DefaultSettingValueAttribute), false);

            // Two or more attributes on one property make the default ambiguous and raise an error
            // instead of picking one.
            if (defaultValueAttributes.Length > 1)
                throw e_operation_failed.New("Ambigous default value of application settings property: “{0}”.", new object[] { propertyName });

            return defaultValueAttributes.Length > 0 ? ((DefaultSettingValueAttribute)defaultValueAttributes[0]).Value : null;
        }

        /// <summary>
        /// Example: T is int and valueString is "42". Neither the string nor the enum branch
        /// applies, so int.Parse(string, IFormatProvider) is found and returns 42.
        /// </summary>
        private static object Parse<T>(string propertyName, string valueString)
        {
            MethodInfo parseMethod;

            if (typeof(T) == typeof(string))
                return valueString;
            if (typeof(T).IsEnum)
                return Enum.Parse(typeof(T), valueString);

            // The type must have a public static Parse(string) method, for example int.Parse.
            // Culture-specific parsing uses the invariant culture where the type accepts a format provider.
            parseMethod = typeof(T).GetMethod("Parse",
                BindingFlags.Static | BindingFlags.Public | BindingFlags.InvokeMethod, null, new Type[] { typeof(string), typeof(IFormatProvider) }, null);
            if (parseMethod != null)
                return parseMethod.Invoke(null, new object[] { valueString, CultureInfo.InvariantCulture });

            parseMethod = typeof(T).GetMethod("Parse",
                BindingFlags.Static | BindingFlags.Public | BindingFlags.InvokeMethod, null, new Type[] { typeof(string) }, null);

            if (parseMethod == null)
                throw e_operation_failed.New(
                    "Necessary static method “Parse” of type “{0}” is not found.\n(Application settings property: “{1}”.)",
                    new object[] { typeof(T), propertyName });

            return parseMethod.Invoke(null, new object[] { valueString });
        }

        private enum ValueSource
        {
            Default,
            Storage,
            Field,
        }
    }
}
