using System.Reflection;
using System;

namespace CommonHelpers
{
  /// <summary>
  /// Provides Helper methods for booleans.
  /// </summary>
  /// <seealso cref="HOps.NullableBoolToInt(bool?)"/>
  /// <seealso cref="HOps.IntToNullableBool(int)"/>
  public static partial class HBool
  {
    #region Conversions

    /// <seealso cref="HOps.NullableBoolToInt(Boolean?)"/>
    public static Int32 ToInt( Boolean value )
    {
      return value ? 1 : 0;
    }

    /// <seealso cref="FromInt(System.Int32,bool)"/>
    /// <exception cref="ArgumentOutOfRangeException">Thrown if <paramref name="value"/> is not 0 or 1.</exception>
    /// <seealso cref="HOps.IntToNullableBool(int)"/>
    public static Boolean FromInt( Int32 value )
    {
      switch( value ) {
        case 0:
          return false;
        case 1:
          return true;
        default:
          // Only 0 and 1 are accepted. The -1 that HProgram uses for an unspecified flag throws
          // here.
          throw new ArgumentOutOfRangeException();
      }
    }

    /// <seealso cref="FromInt(int)"/>
    public static Boolean FromInt( Int32 value, Boolean nothrow )
    {
      Boolean result;

      // With nothrow, any non-zero value reads as true: both 2 and -1 give true.
      if( !nothrow )
        result = FromInt( value );
      else if( value == 0 )
        result = false;
      else
        result = true;

      return result;
    }

    /// <summary>
    /// Converts boolean value to string which can safely be used as a flag in command line,
    /// i.e. ("0", "1") instead of ("False", "True").
    /// </summary>
    /// <param name="value">
    /// Input value.
    /// </param>
    /// <returns>
    /// String representation.
    /// </returns>
    /// <seealso cref="FormatAsFlagOrEmpty"/>
    public static String FormatAsFlag( Boolean value )
    {
      // Fixed strings that do not depend on culture or UI language.
      return value ? "1" : "0";
    }

    /// <summary>
    /// Converts boolean value to string which can safely be used as a flag in command line,
    /// i.e. ("0", "1") instead of ("False", "True").
    /// </summary>
    /// <param name="value">
    /// Input value.
    /// </param>
    /// <returns>
    /// String representation. Returns empty string if the <paramref name="value"/> is <c>null</c>.
    /// </returns>
    /// <seealso cref="FormatAsFlag"/>
    public static String FormatAsFlagOrEmpty( Boolean? value )
    {
      // null gives an empty string, never a localized text.
      return value.HasValue ? FormatAsFlag( value.Value ) : "";
    }

    /// <summary>
    /// Converts boolean value to a localized "Yes" or "No" string.
    /// </summary>
    /// <param name="value">
    /// Input value.
    /// </param>
    /// <returns>
    /// String representation.
    /// </returns>
    /// <seealso cref="FormatAsYesNoOrEmpty"/>
    public static String FormatAsYesOrNo( Boolean value )
    {
      return value ? Verbose.Yes : Verbose.No;
    }

    /// <summary>
    /// Converts boolean value to a localized "Yes" or "No" string.
    /// </summary>
    /// <param name="value">
    /// Input value.
    /// </param>
    /// <returns>
    /// String representation. Returns empty string if the <paramref name="value"/> is <c>null</c>.
    /// </returns>
    /// <seealso cref="FormatAsYesOrNo"/>
    public static String FormatAsYesNoOrEmpty( Boolean? value )
    {
      return value.HasValue ? FormatAsYesOrNo( value.Value ) : "";
    }

    /// <summary>
    /// Converts boolean value to a localized "Yes" or "No" string.
    /// </summary>
    /// <param name="value">
    /// Input value.
    /// </param>
    /// <returns>
    /// String representation. Returns <see cref="YesNoUnknownText"/> if the <paramref name="value"/> is <c>null</c>.
    /// </returns>
    public static String FormatAsYesNoOrUnknown( Boolean? value )
    {
      return value.HasValue ? FormatAsYesOrNo( value.Value ) : YesNoUnknownText;
    }

    #endregion

    public static String YesNoUnknownText
    {
      get
      {
        // The getter's own method is passed to the resource lookup, so renaming the property
        // changes what is passed. A string found there overrides the built-in texts.
        String? resStr = HCommonHlpResources.TryGetString( MethodInfo.GetCurrentMethod() );

        if( resStr != null )
          return resStr;

        // Every language value needs a case here and in Yes and No. Any other value reaches
        // DEAD_BRANCH and throws.
        switch( HInCodeSupportedLanguageSelector.UILanguage ) {
          case HInCodeSupportedLanguage.English:
            return "?";
          case HInCodeSupportedLanguage.Russian:
            return "?";
          default:
            throw HAssertionFailure.DEAD_BRANCH();
        }
      }
    }

    #region Private members

    /// <summary>
    /// Holds the localized words, which use the same resource-then-language lookup as
    /// YesNoUnknownText.
    /// </summary>
    private static class Verbose
    {
      public static String Yes
      {
        get
        {
          String? resStr = HCommonHlpResources.TryGetString( MethodInfo.GetCurrentMethod() );

          if( resStr != null )
            return resStr;

          switch( HInCodeSupportedLanguageSelector.UILanguage ) {
            case HInCodeSupportedLanguage.English:
              return "Yes";
            case HInCodeSupportedLanguage.Russian:
              return "Да";
            default:
              throw HAssertionFailure.DEAD_BRANCH();
          }
        }
      }

      public static String No
      {
        get
        {
          String? resStr = HCommonHlpResources.TryGetString( MethodInfo.GetCurrentMethod() );

          if( resStr != null )
            return resStr;

          switch( HInCodeSupportedLanguageSelector.UILanguage ) {
            case HInCodeSupportedLanguage.English:
              return "No";
            case HInCodeSupportedLanguage.Russian:
              return "Нет";
            default:
              throw HAssertionFailure.DEAD_BRANCH();
          }
        }
      }
    }

    static HBool()
    {
      CommonHelpers_Core.Access();
    }

    #endregion
  }
}
