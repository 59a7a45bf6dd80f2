/*
 * Enum helpers wrap parsing in layers. CatchParse calls CatchParseX, which calls ParseX, which
 * calls TryParseX, which finally calls Enum.TryParse. Every overload fills in a null separator or
 * enum_parse_options.None and delegates to the five-argument form. The remaining members read
 * names, values and attributes of enum types.
 */
using System;

namespace bratalio
{
	#region enum_val
	public static class enum_val
	{
		[failure_as_null]
		public static Exception CatchParse<EnumType>(out EnumType value, string src, EnumType? def = null)
			where EnumType: struct
		{
			return CatchParseX<EnumType>(out value, src, separator:null, def, enum_parse_options.None);
		}		

		[failure_as_null]
		public static Exception CatchParse<EnumType>(out EnumType value, string src, char? separator, EnumType? def = null)
			where EnumType: struct
		{
			return CatchParseX<EnumType>(out value, src, separator:separator, def, enum_parse_options.None);
		}		

		[failure_as_null]
		public static Exception CatchParseX<EnumType>(out EnumType value, string src, EnumType? def, enum_parse_options options)
			where EnumType: struct
		{
			return CatchParseX<EnumType>(out value, src, separator:null, def, options);
		}		

		/// <summary>
		/// Returns null on success and the caught exception on failure. On failure value is reset
		/// to default(EnumType), not to def. Because ParseX throws FormatException when parsing
		/// fails, that is the usual exception returned.
		/// </summary>
		[failure_as_null]
		public static Exception CatchParseX<EnumType>(out EnumType value, string src, char? separator, EnumType? def, enum_parse_options options)
			where EnumType: struct
		{
			try {
				value = ParseX<EnumType>(src, separator, def, options);
				return default;
			} catch( Exception e ) {
				value = default;
				return e;
			}
		}		

		public static bool IsFlagsEnumeration(Type type)
		{
			return type.customAttributes_of<FlagsAttribute>().any();
		}

		public static string ValueFullName(Enum value)
		{
			return format("{0}.{1}", value.GetType().FullName, value.ToString());
		}

		public static int ValueCountOf<T>()
			where T: Enum
		{
			return typeof(T).field_values().count();
		}

		public static string GetNameOf<EnumType>(EnumType value)
			where EnumType: Enum
		{
			return Enum.GetName(typeof(EnumType), value);
		}

		public static EnumType[] GetValuesOf<EnumType>()
			where EnumType: Enum
		{
			return new ArrayBuffer<EnumType>(Enum.GetValues(typeof(EnumType)).downcast_all<EnumType>()).items;
		}

		public static string[] GetNamesOf<EnumType>()
			where EnumType: Enum
		{
			return new ArrayBuffer<string>(Enum.GetNames(typeof(EnumType))).items;
		}

		public static EnumType Parse<EnumType>(string src, EnumType? def = null)
			where EnumType: struct
		{
			return ParseX<EnumType>(src, separator:null, def, enum_parse_options.None);
		}

		public static EnumType Parse<EnumType>(string src, char? separator, EnumType? def = null)
			where EnumType: struct
		{
			return ParseX<EnumType>(src, separator, def, enum_parse_options.None);
		}

		public static EnumType ParseX<EnumType>(string src, EnumType? def, enum_parse_options options)
			where EnumType: struct
		{
			return ParseX<EnumType>(src, separator:null, def, options);
		}

		/// <summary>
		/// Failure throws even when def is given, because TryParseX returns false for text that
		/// does not parse.
		/// </summary>
		public static EnumType ParseX<EnumType>(string src, char? separator, EnumType? def, enum_parse_options options)
			where EnumType: struct
		{
			if( TryParseX<EnumType>(out var value, src, separator, def, options) ) {
				return value;
			}

			throw new FormatException($"'{src}' is not a valid {typeof(EnumType).FullName} value.");
		}

		public static bool TryParse<EnumType>(out EnumType value, string src, EnumType? def = null)
			where EnumType: struct
		{
			return TryParseX<EnumType>(out value, src, separator:null, def, enum_parse_options.None);
		}

		public static bool TryParse<EnumType>(out EnumType value, string src, char? separator, EnumType? def = null)
			where EnumType: struct
		{
			return TryParseX<EnumType>(out value, src, separator:separator, def, enum_parse_options.None);
		}

		public static bool TryParseX<EnumType>(out EnumType value, string src, EnumType? def, enum_parse_options options)
			where EnumType: struct
		{
			return TryParseX<EnumType>(out value, src, separator:null, def, options);
		}

		public static bool TryParseX<EnumType>(out EnumType value, string src, char? separator, EnumType? def, enum_parse_options options)
			where EnumType: struct
		{
			// Blank input yields def and reports success only when def is supplied. With def null,
			// value becomes default(EnumType) and the result is false.
			if( string.IsNullOrWhiteSpace(src) ) {
				value = def.GetValueOrDefault();
				return def.HasValue;
			}

			// The separator is turned into a comma, the form Enum.TryParse accepts for combined
			// flags. For example, "Read|Write" with '|' becomes "Read,Write".
			var text = separator.HasValue ? src.Replace(separator.Value, ',') : src;

			// IgnoreCase is the only option consulted. Enum.TryParse also accepts numeric text
			// such as "42", even when no member has that value.
			if( Enum.TryParse<EnumType>(text, (options & enum_parse_options.IgnoreCase) != 0, out value) ) {
				return true;
			}

			// Unlike the blank case, failure reports false even when def is supplied, although
			// value still receives def.
			value = def.GetValueOrDefault();
			return false;
		}
	}
	#endregion
}
