//+:cnd:noEmit
using System;
using System.Reflection;
using System.Runtime.Serialization;

namespace CommonHelpers
{

/// <summary>
/// Exception raised when console input is aborted by an input idle polling callback; its default
/// message comes from a resource lookup, falling back to built-in English or Russian text.
/// </summary>
public class HAbortConsoleInputException : HException
{
  protected HAbortConsoleInputException(SerializationInfo info, StreamingContext context)
    : base(info, context)
    //:
    {}

  internal HAbortConsoleInputException()
    : base(DefaultMessage)
    //:
    {}

  static HAbortConsoleInputException()
    {
    CommonHelpers_Console.Access();
    }

  public static
  string DefaultMessage {
    get {
      // The lookup is keyed by this getter's own method; a null result means no resource string,
      // so the in-code text is used.
      string Result = HCommonHlpResources.TryGetString(MethodBase.GetCurrentMethod());

      if(Result != null)
        return Result;

      switch(HInCodeSupportedLanguageSelector.UILanguage) {
        case HInCodeSupportedLanguage.English: {
          return "Console input was intentionally aborted by input idle polling callback.";
          }

        case HInCodeSupportedLanguage.Russian: {
          return "Консольный ввод был намеренно прерван обратным вызовом ожидательного опроса.";
          }

        default: {
          // Languages other than English and Russian count as unreachable here.
          throw HAssertionFailure.DEAD_BRANCH();
          }
      }
    } // DefaultMessage
  }
}

}
