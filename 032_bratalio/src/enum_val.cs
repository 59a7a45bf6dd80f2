using System;
using System.Collections.Generic;
using System.Text;

namespace bratalio
{
    using L = e_parse_value;

/**
 *  Parsing of enumeration values.
 *
 * Both parsing methods return an enumeration value:
 *     Parse()    - parses an enumeration value of type EnumType from a string src, separated by a separator;
 *     ParseX()   - the same as Parse(), but with the options parameter allowing to forbid repeating flags, ignore case, etc.
 *
 * For flags enumerations, the union names separation symbol ­– the separator parameter – can be defined
 * to parse values from a string; '+' is used by default.
 *
 * Note that +Mon and Mon are equivalent because empty entries are skipped, so sign + does not mean an addition anyway.
 */

public static class enum_val
{
    /// <summary>
    /// Returns null on success; on failure it returns the exception and sets value to default.
    /// </summary>
    [failure_as_null]
    public static Exception CatchParse <EnumType> (out EnumType value, string src, EnumType? def = null) where EnumType: struct =>
        CatchParseX(out value, src, def, enum_parse_options.None);

    [failure_as_null]
    public static Exception CatchParse <EnumType> (out EnumType value, string src,
        char? separator, EnumType? def = null) where EnumType: struct =>
            CatchParseX(out value, src, separator, def, enum_parse_options.None);

    [failure_as_null]
    public static Exception CatchParseX <EnumType> (out EnumType value, string src, EnumType? def, enum_parse_options options)
        where EnumType: struct
    {
        try { value = ParseX(src, def, options); }
        catch (Exception lastException) { value = default(EnumType); return lastException; }
        return null;
    }

    [failure_as_null]
    public static Exception CatchParseX <EnumType> (out EnumType value, string src,
        char? separator, EnumType? def, enum_parse_options options)
        where EnumType: struct
    {
        try { value = ParseX<EnumType>(src, separator, def, options); }
        catch (Exception lastException) { value = default(EnumType); return lastException; }
        return null;
    }

    /// <summary>
    /// Only attributes declared directly on the type are checked (inherit is false).
    /// </summary>
    public static bool IsFlagsEnumeration (Type type) =>
        type.IsEnum && type.GetCustomAttributes(typeof(FlagsAttribute), false).Length > 0;

    public static string ValueFullName (Enum value) => string.Format("{0}.{1}", value.GetType(), value);

    public static int ValueCountOf <T> () where T: Enum => GetValuesOf<T>().Length;

    /// <summary>
    /// Throws through NN() if the value has no name, for example a combination of flags.
    /// </summary>
    public static string GetNameOf <EnumType> (EnumType value) where EnumType: Enum =>
        Enum.GetName(gtype_check.Enum(typeof(EnumType))!, value).NN();

    public static EnumType[] GetValuesOf <EnumType> () where EnumType: Enum =>
        (EnumType[])Enum.GetValues(gtype_check.Enum(typeof(EnumType))!);

    public static string[] GetNamesOf <EnumType> () where EnumType: Enum =>
        Enum.GetNames(gtype_check.Enum(typeof(EnumType))!);

    public static EnumType Parse <EnumType> (string src, EnumType? def = null) where EnumType: struct =>
        ParseX(src, def, enum_parse_options.None);

    public static EnumType Parse <EnumType> (string src, char? separator, EnumType? def = null) where EnumType: struct =>
        ParseX<EnumType>(src, separator, def, enum_parse_options.None);

    /// Nonflags enumerations parser. If def == null and src is empty string /after trimming/, ArgumentException will be thrown.

    public static EnumType ParseX <EnumType> (string src, EnumType? def, enum_parse_options options)
        where EnumType: struct
    {
        Type enumType = typeof(EnumType);
        gtype_check.Enum(enumType, false);

        src = src.Trim();
        if ( src == "" && def != null ) return def.Value;
        if ( src == "" && def == null ) throw new ArgumentException(
            "Source string for nonflags enumeration parse is empty and no default value is specified.");

        // Numeric strings such as "3" also parse, even when 3 is not a named member.
        try { return (EnumType)Enum.Parse(enumType, src, (options & enum_parse_options.IgnoreCase) != 0); }
        catch (ArgumentException e) { throw L.New(e); }
    }

    /// Flags enumerations parser. If def == null and src is empty string /after trimming/, ArgumentException will be thrown.

    public static EnumType ParseX <EnumType> (string src, char? separator, EnumType? def, enum_parse_options options)
        where EnumType: struct
    {
        Type enumType = typeof(EnumType);
        gtype_check.Enum(enumType, true);

        // The default separator is '+', so "Mon+Tue" parses as Mon|Tue.
        if ( separator == null ) separator = '+';

        // Empty entries are dropped and entries are trimmed, so " +Mon+ " becomes just "Mon".
        string[] splittedValues = src.Split(separator.Value, StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
        if ( splittedValues.Length == 0 )
        {
            if ( def != null ) return def.Value;
            throw new ArgumentException("Source string for flags enumeration parse is empty and no default value is specified.");
        }

        List<string> parsedValues = new List<string>();
        StringBuilder values = new StringBuilder();

        bool ignoreCase = (options & enum_parse_options.IgnoreCase) != 0;
        bool forbidRepeats = (options & enum_parse_options.ForbidDuplicates) != 0;

        foreach ( string stringValue in splittedValues )
        {
            // Each item is parsed on its own so the error names the bad item; the combined parse
            // below cannot report which item failed.
            try { Enum.Parse(enumType, stringValue, ignoreCase); }
            catch (ArgumentException e) { throw L.New(e); }

            // Repeats are compared as text with the same case rule, so "Mon" and "1" are not
            // treated as duplicates even when they are the same value.
            if ( forbidRepeats && parsedValues.Exists(str => bratalio.str.Equals(str, stringValue, ignoreCase)) )
                throw L.New("Dulplicate flag for enumeration value: “{0}”.", stringValue);

            if ( parsedValues.Count > 0 ) values.Append(',');
            values.Append(stringValue);
            parsedValues.Add(stringValue);
        }

        // Enum.Parse accepts a comma-joined list, e.g. "Mon,Tue", and ORs the values together.
        try { return (EnumType)Enum.Parse(enumType, values.ToString(), ignoreCase); }
        catch (ArgumentException e) { throw L.New(e); }
    }

    public static bool TryParse <EnumType> (out EnumType value, string src, EnumType? def = null) where EnumType: struct =>
        TryParseX(out value, src, def, enum_parse_options.None);

    public static bool TryParse <EnumType> (out EnumType value, string src,
        char? separator, EnumType? def = null) where EnumType: struct =>
            TryParseX(out value, src, separator, def, enum_parse_options.None);

    /// <summary>
    /// Any exception counts as failure, not only parse errors.
    /// </summary>
    public static bool TryParseX <EnumType> (out EnumType value, string src, EnumType? def, enum_parse_options options)
        where EnumType: struct
    {
        try { value = ParseX(src, def, options); }
        catch (Exception) { value = default(EnumType); return false; }
        return true;
    }

    public static bool TryParseX <EnumType> (out EnumType value, string src,
        char? separator, EnumType? def, enum_parse_options options)
        where EnumType: struct
    {
        try { value = ParseX<EnumType>(src, separator, def, options); }
        catch (Exception) { value = default(EnumType); return false; }
        return true;
    }
}
}
