/*
 * Extends the configuration framework's settings base with typed access by setting name, plus a
 * probe step that records failures met while first reading stored values instead of letting them
 * escape. A derived settings class calls Constructor. Constructor uses reflection to check that
 * the field named initializationException fits the declared InitializationException setting type,
 * then runs the overridable ProbeValues. Inside ProbeValues, each ProbeValue call finds its
 * property name from the call stack. A failure during probing is kept in initializationException
 * and exposed through InitializationException, so callers inspect it after construction rather
 * than catching it.
 */
using System;
using System.Configuration;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security;

//*************************************************************************************************************

namespace bratalio
{
	//*********************************************************************************************************
	//*********************************************************************************************************

	public abstract class ApplicationSettingsBase: System.Configuration.ApplicationSettingsBase
	{
		#region internal field(s)
		//********************************************************************
		private volatile Exception initializationException;

		#endregion
		#region public propertie(s)

		/// <exception cref="ArgumentNullException"></exception>
		/// <exception cref="InvalidOperationException"></exception>
		/// <exception cref="MemberAccessException"></exception>
		/// <exception cref="SecurityException"></exception>
		/// <exception cref="ConfigurationErrorsException"></exception>
		/// <exception cref="ConfigurationException"></exception>
		public T GetValue<T>([CallerMemberName] string propertyName = "")
		{
			// With CallerMemberName, a call inside a property accessor such as Volume's getter
			// passes "Volume" automatically, so an empty name only arrives when a caller passes
			// one explicitly.
			if(propertyName.NullOrEmpty())
			{ f_e.@null(nameof(propertyName)); }

			// The indexer yields the stored or default value as object, and the cast unboxes or
			// converts by reference, so T must match the setting's declared type.
			return (T)this[propertyName];
		}

		//********************************************************************
		/// <exception cref="ArgumentNullException"></exception>
		/// <exception cref="InvalidOperationException"></exception>
		/// <exception cref="MemberAccessException"></exception>
		/// <exception cref="SecurityException"></exception>
		/// <exception cref="ConfigurationErrorsException"></exception>
		/// <exception cref="ConfigurationException"></exception>
		public void SetValue(object value, [CallerMemberName] string propertyName = "")
		{
			if(value is null)
			{ f_e.argument_null(nameof(value)); }

			if(propertyName.NullOrEmpty())
			{ f_e.@null(nameof(propertyName)); }

			// Writes through the base indexer, which changes the value held by this instance;
			// persisting it is a separate step of the base class.
			this[propertyName] = value;
		}

		//********************************************************************
		private enum ValueSource: int
		{
			/// <summary>
			/// Labels where a probed value came from: Default when the stored value reads as null,
			/// Storage otherwise; the label only appears in the message built by ProbeValue's
			/// failure path.
			/// </summary>
			Default = 0,
			Storage = 1,
			Field = 2,
		}

		/// <summary>
		/// If error, set to <c>null</c> and to
		/// <see cref="InitializationException"/>.
		/// </summary>
		/// <exception cref="ArgumentNullException"></exception>
		/// <exception cref="FormatException"></exception>
		/// <exception cref="InvalidOperationException"></exception>
		/// <exception cref="MemberAccessException"></exception>
		/// <exception cref="SecurityException"></exception>
		/// <exception cref="ConfigurationErrorsException"></exception>
		/// <exception cref="ConfigurationException"></exception>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ProbeValue(object value)
		{
			// Frame 0 is ProbeValue itself, kept as its own frame by NoInlining, so frame 1 is the
			// caller; called from a property getter, this yields the accessor name, e.g.
			// "get_Volume".
			string propertyName = new System.Diagnostics.StackTrace()
				.GetFrame(1).GetMethod().Name;

			// Accessor names carry a four-character "get_" or "set_" prefix, and removing it turns
			// "set_Volume" into "Volume", the settings property name; any other caller name is
			// used unchanged, so ProbeValue only works from a method named like the setting or
			// from its accessors.
			if(propertyName.StartsWith("get_", StringComparison.Ordinal)
				|| propertyName.StartsWith("set_", StringComparison.Ordinal))
			{ propertyName = propertyName.Substring(4); }

			// The read happens before the write so that the source can be classified for the error
			// message; this read can itself throw before any state changes.
			var propValue = GetValue<object>(propertyName);
			var src = propValue is null
				? ValueSource.Default
				: ValueSource.Storage;

			// On failure the property is cleared to null and a message naming the type, source and
			// property is stored, then the original exception is rethrown so the caller sees the
			// failure as well.
			try
			{ SetValue(value, propertyName); }
			catch
			{
				this[propertyName] = null;
				initializationException = f_e.invalid_operation(msg: $"Problem occurred upon probing"
					+ $" of {this.GetType().GetPrettyName(fullName: true)}'s {src}-backed property {propertyName}.");

				throw;
			}
		}

		#endregion
		#region protected propertie(s)

		/// <summary>
		/// Read-only view of the error stored by Constructor or ProbeValue; null means no failure
		/// was recorded.
		/// </summary>
		[volatile_access]
		public Exception InitializationException
		{ [return_source] get => initializationException; }
		/// <summary>
		/// Type that Constructor searches for the initializationException field and names in its
		/// messages; an override changes both.
		/// </summary>
		protected virtual Type ActualType
		{ [return_source] get => GetType(); }

		#endregion
		#region protected method(s)

		//********************************************************************
		/// <summary>
		/// If some <see cref="ApplicationSettingsBase"/> has some
		/// maintenance/service code which needs to be executed for storage-backed
		/// properties as by accessing their values (in order to verify them),
		/// it should be placed here.
		/// </summary>
		protected virtual void ProbeValues()
		{}

		//********************************************************************
		/// <exception cref="ArgumentNullException"></exception>
		/// <exception cref="MemberAccessException"></exception>
		/// <exception cref="ConfigurationErrorsException"></exception>
		/// <exception cref="ConfigurationException"></exception>
		protected void Constructor(bool useDefaultValues)
		{
			// Properties is keyed by setting name, so this finds the setting declared under the
			// name InitializationException and takes its declared type.
			var user_type = Properties[nameof(InitializationException)].PropertyType;
			// The field is looked up by name as a non-public instance member of ActualType. Its
			// declared type must be assignable to the setting type, or construction stops here,
			// before ProbeValues runs.
			var field = ActualType.GetField(nameof(initializationException),
				BindingFlags.NonPublic | BindingFlags.Instance);

			var impl_type = field.FieldType;
			if(user_type.IsAssignableFrom(impl_type)==false)
			{
				throw f_e.type_argument(nameof(ActualType),
					msg: $"Unable to assign type of {ActualType.GetPrettyName(fullName: true)}" +
						$".{nameof(initializationException)} ({impl_type.GetPrettyName(fullName: true)})" +
						$" to type of {nameof(ApplicationSettingsBase)}" +
						$".{nameof(InitializationException)} ({user_type.GetPrettyName(fullName: true)})");
			}

			// If a ProbeValue call inside ProbeValues fails and ProbeValues does not catch it, the
			// rethrown exception reaches the catches below and replaces the descriptive exception
			// ProbeValue stored with the original one.
			try
			{
				ProbeValues();
				return;
			}
			catch(ConfigurationErrorsException e)
			when(useDefaultValues==true)
			{
				// With useDefaultValues true, a configuration-file error is kept, and one without
				// a file name is replaced by a new configuration error labelled "unknown". Every
				// other exception, and configuration errors when useDefaultValues is false, is
				// stored as it is; none of them leaves this method.
				string id = e.Filename;
				if(id==null)
				{
					id = "unknown";
					initializationException = f_e.configuration_error(new Exception(), id);
				}
				else
				{ initializationException = e; }
			}
			catch(Exception e)
			{ initializationException = e; }
		}

		#endregion
	//*********************************************************************************************************
	//*********************************************************************************************************
	}

	//*********************************************************************************************************
	//*********************************************************************************************************
}
