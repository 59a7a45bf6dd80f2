/*
 * Builds a file error text by placing a message and the file's full path, as resolved by
 * HPath.GetFullPathIfPossible, into the localized MessageFmt. For example, in English the message
 * "Access denied." is followed by a CRLF, then File: and the quoted path.
 */
using System.Reflection;

namespace CommonHelpers
{
  public static class HFileErrorMessage
  {
    public static string ComposeMessage(string fileOrPath, string message)
    {
      HArgChecking.VerifyNotNulls(new object[] { fileOrPath, message });
      return HString.FormatAsText(
        MessageFmt,
        new object[] { message, HPath.GetFullPathIfPossible(fileOrPath) }
        );
    }

    public static string ComposeMessage
      (
        string fileOrPath, string messageFmt, params object[] parameters
      )
    {
      HArgChecking.VerifyNotNulls(new object[] { fileOrPath, messageFmt, parameters });
      // The caller's format is applied first, and its result is then inserted as an argument, so
      // any braces it contains are not parsed again.
      return ComposeMessage(fileOrPath, string.Format(messageFmt, parameters));
    }

    static HFileErrorMessage()
    {
      CommonHelpers_Core.Access();
    }

    #region «Verbose»

    public static string MessageFmt
    {
      get
      {
        string verbose;
        if
          ( (verbose = HCommonHlpResources.TryGetString(MethodInfo.GetCurrentMethod())) != null
          )
          return verbose;
        switch (HInCodeSupportedLanguageSelector.UILanguage)
        {
          case HInCodeSupportedLanguage.English:
            return "{0}\r\nFile: \"{1}\".";
          case HInCodeSupportedLanguage.Russian:
            return "{0}\r\nФайл: \"{1}\".";
          default:
            throw HAssertionFailure.DEAD_BRANCH();
        }
      }
    }
    #endregion
  }
}
