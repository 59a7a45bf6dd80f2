using System;
using System.Globalization;

namespace CommonHelpers
{

public static class HLocal
{

  // Выбирает текст по языку текущей UI-культуры:
  // ru - русский текст, en - английский; для прочих культур учитывается переменная среды NLS_BigLanguageName,
  // а при её отсутствии - преобладающий язык культуры; по умолчанию - английский текст.
  public static string TEXT(string englishText, string russianText)
  {
    HArgChecking.VerifyNotNulls(englishText, russianText);
    // Only the neutral culture name is compared, so the cases below match bare language codes such
    // as "ru".
    string cultureNeutralName = HCultureInfo.ToNeutral(CultureInfo.CurrentUICulture).Name;
    switch (cultureNeutralName)
    {
      case "en": return englishText;
      case "ru": return russianText;

      default:
      {
        const string BigLng = "NLS_BigLanguageName";
        string nlsBigLng = Environment.GetEnvironmentVariable(BigLng);
        // When set, the variable decides alone, and any value other than English or Russian falls
        // through to English.
        if (nlsBigLng != null)
        {
          if (HString.Equals(nlsBigLng, "English", ignoreCase: true))
            return englishText;

          if (HString.Equals(nlsBigLng, "Russian", ignoreCase: true))
            return russianText;
        }
        else if (TakeAccountBigCultureUsage(cultureNeutralName) == "ru")
        {
          return russianText;
        }

        return englishText;
      }
    }
  }


  /// <summary>
  /// Maps the listed names to "ru"; any other name, including null, is returned unchanged.
  /// </summary>
  private static string TakeAccountBigCultureUsage(/*HOptional*/ string cultureNeutralName)
  {
    switch (cultureNeutralName)
    {
      //NOTE: the armenian - hy, azerbaijani - az, belorussian - be, kazakh - kk, kirgiz - ky, mongol - mn and uzbek - uz cultures are treated as russian-speaking
      case "hy":
      case "az":
      case "be":
      case "kk":
      case "ky":
      case "mn":
      case "uz": return "ru";

      default: return cultureNeutralName;
    }
  }
}

}
