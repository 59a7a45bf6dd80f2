/*
 * Builds a folder error text: the message comes first, then a CRLF and Folder: with the quoted
 * full path from HPath.GetFullPathIfPossible. All arguments must be non-null, and the format text
 * is looked up in resources before falling back to the English or Russian in-code versions.
 */
using System.Reflection;

namespace CommonHelpers
{
  public static class HFolderErrorMessage
  {
    public static string ComposeMessage(string folderOrPath, string message)
    {
      HArgChecking.VerifyNotNulls(new object[] { folderOrPath, message });
      return HString.FormatAsText(
        MessageFmt,
        new object[] { message, HPath.GetFullPathIfPossible(folderOrPath) }
        );
    }

    public static string ComposeMessage
      (
        string folderOrPath, string messageFmt, params object[] parameters
      )
    {
      HArgChecking.VerifyNotNulls(new object[] { folderOrPath, messageFmt, parameters });
      // Formats with string.Format first, so a bad messageFmt throws FormatException before the
      // composed text is built.
      return ComposeMessage(folderOrPath, string.Format(messageFmt, parameters));
    }

    static HFolderErrorMessage()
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
            return "{0}\r\nFolder: \"{1}\".";
          case HInCodeSupportedLanguage.Russian:
            return "{0}\r\nПапка: \"{1}\".";
          default:
            throw HAssertionFailure.DEAD_BRANCH();
        }
      }
    }
    #endregion
  }
}
