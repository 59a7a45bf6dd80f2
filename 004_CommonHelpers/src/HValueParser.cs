/*
 * Parses text into a value type by calling the type's static Parse method through reflection.
 * Every Parse and TryParse overload funnels into the first internal TryParseEx, which puts the
 * text in front of any extra arguments. From there it goes to the second TryParseEx, which handles
 * empty text, invokes the method, and turns format and overflow failures into an
 * HParseValueException. The Parse forms throw that exception, while the TryParse forms return
 * false and either hand it out or drop it. A default, when one is passed, is what empty or
 * white-space text yields.
 */
using System;
using System.Reflection;

namespace CommonHelpers
{
  /// <summary>
  /// Parses a standard value type by calling its public static Parse method (or another named
  /// one) through reflection; the additional parameters follow the text and must match one of
  /// that type's overloads. Empty text gives the default value when one is passed.
  /// </summary>
  public static class HValueParser
  {
    static HValueParser()
    {
      CommonHelpers_Core.Access();
    }

    public static T Parse<T>(string src) where T : struct
    {
      // The cast picks the object[] overload; a bare null would match the IFormatProvider overload
      // as well.
      return Parse<T>(src, (object[])null);
    }

    public static T Parse<T>(string src, T def) where T : struct
    {
      return Parse(src, (object[])null, def);
    }

    public static T Parse<T>(string src, IFormatProvider provider) where T : struct
    {
      // Wrapping the provider in an array makes the reflective call look for a Parse that takes
      // text and a provider, such as Int32.Parse(string, IFormatProvider).
      return Parse<T>(src, new object[] { provider });
    }

    public static T Parse<T>(string src, IFormatProvider provider, T def) where T : struct
    {
      return Parse(src, new object[] { provider }, def);
    }

    public static T Parse<T>(string src, [HOptional] object[] additionalParams) where T : struct
    {
      // A null default means empty text is a failure rather than a value.
      return ParseEx<T>(src, additionalParams, null);
    }

    public static T Parse<T>(string src, [HOptional] object[] additionalParams, T def) where T : struct
    {
      return ParseEx<T>(src, additionalParams, def);
    }

    public static T ParseWithParamsEx<T>(string src, [HOptional] object[] additionalParams, T? def) where T : struct
    {
      // The nullable default lets a caller decide at run time whether empty text has a fallback.
      return ParseEx(src, additionalParams, def);
    }

    internal static T ParseEx<T>(string src, [HOptional] object[] additionalParams, T? def) where T : struct
    {
      T dst;
      HParseValueException e;
      // The exception built by the try form is thrown as is, so both forms fail with the same
      // message.
      if (!TryParseEx(src, additionalParams, def, out dst, out e))
        throw e;
      return dst;
    }

    internal static T ParseEx<T>(string src, string parseMethodName, object[] parameters, T? def) where T : struct
    {
      T dst;
      HParseValueException e;
      if (!TryParseEx(src, parseMethodName, parameters, def, out dst, out e))
        throw e;
      return dst;
    }

    public static bool TryParse<T>(string src, out T dst) where T : struct
    {
      return TryParse(src, (object[])null, out dst);
    }

    public static bool TryParse<T>(string src, T def, out T dst) where T : struct
    {
      return TryParse(src, (object[])null, def, out dst);
    }

    public static bool TryParse<T>(string src, IFormatProvider provider, out T dst) where T : struct
    {
      return TryParse(src, new object[] { provider }, out dst);
    }

    public static bool TryParse<T>(string src, IFormatProvider provider, T def, out T dst) where T : struct
    {
      return TryParse(src, new object[] { provider }, def, out dst);
    }

    public static bool TryParse<T>(string src, [HOptional] object[] additionalParams, out T dst) where T : struct
    {
      HParseValueException e;
      // This form keeps only the success flag; the exception is dropped.
      return TryParseEx<T>(src, additionalParams, null, out dst, out e);
    }

    public static bool TryParse<T>(string src, [HOptional] object[] additionalParams, T def, out T dst) where T : struct
    {
      HParseValueException e;
      return TryParseEx(src, additionalParams, def, out dst, out e);
    }

    public static bool TryParse<T>(string src, out T dst, out HParseValueException e) where T : struct
    {
      return TryParse(src, (object[])null, out dst, out e);
    }

    public static bool TryParse<T>(string src, T def, out T dst, out HParseValueException e) where T : struct
    {
      return TryParse(src, (object[])null, def, out dst, out e);
    }

    public static bool TryParse<T>(string src, IFormatProvider provider, out T dst, out HParseValueException e) where T : struct
    {
      return TryParse(src, new object[] { provider }, out dst, out e);
    }

    public static bool TryParse<T>(string src, IFormatProvider provider, T def, out T dst, out HParseValueException e) where T : struct
    {
      return TryParse(src, new object[] { provider }, def, out dst, out e);
    }

    public static bool TryParse<T>(string src, [HOptional] object[] additionalParams, out T dst, out HParseValueException e) where T : struct
    {
      return TryParseEx<T>(src, additionalParams, null, out dst, out e);
    }

    public static bool TryParse<T>(string src, [HOptional] object[] additionalParams, T def, out T dst, out HParseValueException e) where T : struct
    {
      return TryParseEx(src, additionalParams, def, out dst, out e);
    }

    public static bool TryParseWithParamsEx<T>(string src, [HOptional] object[] additionalParams, T? def, out T dst, out HParseValueException e) where T : struct
    {
      return TryParseEx(src, additionalParams, def, out dst, out e);
    }

    internal static bool TryParseEx<T>(string src, [HOptional] object[] additionalParams, T? def, out T dst, out HParseValueException e) where T : struct
    {
      // Example: additionalParams { NumberStyles.HexNumber, provider } gives parameters { src,
      // NumberStyles.HexNumber, provider }, three items. A null additionalParams gives just { src
      // }.
      var parameters = new object[1 + (additionalParams != null ? additionalParams.Length : 0)];
      parameters[0] = src;
      if (additionalParams != null) Array.Copy(additionalParams, 0, parameters, 1, additionalParams.Length);

      return TryParseEx(src, "Parse", parameters, def, out dst, out e);
    }

    /// <summary>
    /// parameters hold the whole argument list of the named method (the text included); src is
    /// checked for emptiness only. Format and overflow errors become a parse failure; other
    /// errors pass on unwrapped.
    /// </summary>
    internal static bool TryParseEx<T>(string src, string parseMethodName, object[] parameters, T? def, out T dst, out HParseValueException e) where T : struct
    {
      var type = typeof(T);
      HGenericTypeChecking.VerifyStdValueType(type);
      HArgChecking.VerifyNotNull(src);

      // White space counts as empty. For "  " with def 5, the result is 5 and true; without a
      // default, it is false with an empty-value exception.
      if (src.Trim() == "")
      {
        if (def.HasValue)
        {
          dst = def.Value;
          e = null;
          return true;
        }

        dst = default(T);
        e = new HParseValueException("Value string is empty.");
        return false;
      }

      try
      {
        // An exception thrown inside the invoked method reaches the catch below wrapped in
        // TargetInvocationException.
        dst = (T)HMethodInfo.InvokeStaticMethod(type, parseMethodName, parameters);
      }
      catch (TargetInvocationException error)
      {
        var exception = error.InnerException;
        // Without an inner exception, the wrapper itself is rethrown unchanged.
        if (exception == null) throw;
        if (!(exception is FormatException) && !(exception is OverflowException))
          throw exception;
        dst = default(T);
        // Example: for int, "12x" raises FormatException and "99999999999" raises
        // OverflowException. Both end here as false with dst 0.
        e = new HParseValueException(exception);
        return false;
      }

      e = null;
      return true;
    }
  }
}
