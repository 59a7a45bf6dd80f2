using System;
using System.Threading.Tasks;
using CommonHelpers;

namespace TELRENEX
{
  // The fatal state and its indication (017 UFatalBreakdown.cs holds the members that use them).
  public static partial class UFatalBreakdown
  {
    private static bool m_IsInFatalError;

    /// <summary>
    /// Puts the application into the fatal state, in which no circuit body runs any more, and
    /// shows the recorded error in the page frame and in the page's fatal-error overlay.
    /// </summary>
    private static void IndicateErrorToUser()
    {
      m_IsInFatalError = true;
      UBrivomex.SetErrorIndication(UBreakdown.ErrorMessage);
      UJS.Invoke("FatalBreakdown_Indicate", UBreakdown.ErrorMessage ?? "Unknown error.");
    }

    private static async Task<HFakeException> IndicateErrorToUser_A()
    {
      m_IsInFatalError = true;
      UBrivomex.SetErrorIndication(UBreakdown.ErrorMessage);
      await UJS.Invoke_A("FatalBreakdown_Indicate", UBreakdown.ErrorMessage ?? "Unknown error.");
      return null;
    }
  }
}
