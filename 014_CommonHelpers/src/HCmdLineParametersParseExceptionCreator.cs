/*
 * Static factory that forwards each overload to the matching
 * HCmdLineParametersParseException.Create, either with a formatted message or wrapping an existing
 * exception. Overloads that take a zero-based position but no full-command-line flag pass false
 * for it.
 */
namespace CommonHelpers
{
    public static class HCmdLineParametersParseExceptionCreator
    {
        public static HCmdLineParametersParseException Create(string messageFmt, params object[] parameters)
        {
            return HCmdLineParametersParseException.Create(messageFmt, parameters);
        }

        public static HCmdLineParametersParseException Create(int zeroBasedPosition, string messageFmt, params object[] parameters)
        {
            return HCmdLineParametersParseException.Create(zeroBasedPosition, false, messageFmt, parameters);
        }

        public static HCmdLineParametersParseException Create(int zeroBasedPosition, bool isInFullCmdLinePosition, string messageFmt, params object[] parameters)
        {
            return HCmdLineParametersParseException.Create(zeroBasedPosition, isInFullCmdLinePosition, messageFmt, parameters);
        }

        /// <summary>
        /// Wraps error without any position.
        /// </summary>
        public static HCmdLineParametersParseException Create(Exception error)
        {
            return HCmdLineParametersParseException.Create(error);
        }

        public static HCmdLineParametersParseException Create(int zeroBasedPosition, Exception error)
        {
            return HCmdLineParametersParseException.Create(zeroBasedPosition, false, error);
        }

        /// <summary>
        /// CmdLineParametersScan uses this form to wrap exceptions at the scan position.
        /// </summary>
        public static HCmdLineParametersParseException Create(int zeroBasedPosition, bool isInFullCmdLinePosition, Exception error)
        {
            return HCmdLineParametersParseException.Create(zeroBasedPosition, isInFullCmdLinePosition, error);
        }
    }
}
