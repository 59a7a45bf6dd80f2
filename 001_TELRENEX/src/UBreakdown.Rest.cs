/*
 * Static fields shared by the members of UBreakdown: an exception with its cause, message and HTML
 * text, two Boolean flags, and a text preset to two spaces.
 */
using System;

namespace TELRENEX
{
  // State of UBreakdown (017 UBreakdown.cs holds its members).
  public static partial class UBreakdown
  {
    private static string m_ExceptionCause;
    private static string m_ErrorMessage;
    private static Exception m_Exception;
    private static string m_ExceptionHtml;
    private static bool m_HasErrorInfo;
    private static bool m_IgnorePopupDialog;
    private static string m_TabSubstSpace = "  ";
  }
}
