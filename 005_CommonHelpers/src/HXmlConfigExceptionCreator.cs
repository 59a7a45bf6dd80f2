/*
 * Builds HXmlConfigurationException instances either from a format string with arguments or from
 * an existing exception's message. Both overloads check their arguments with HArgChecking first.
 */
namespace CommonHelpers
{
    /// <summary>
    /// Represents a factory intended for creation of the 
    /// <see cref="HXmlConfigurationException"/> instances.
    /// </summary>
    public static class HXmlConfigExceptionCreator
    {
        #region static

        #region static constructor

        static HXmlConfigExceptionCreator()
        {
            CommonHelpers_Plus.Access();
        }

        #endregion

        #region static methods (public section)

        public static HXmlConfigurationException Create(string messageFmt, params object[] parameters)
        {
            HArgChecking.VerifyNotNulls(messageFmt, parameters);
            // string.Format throws FormatException when the format refers to more arguments than
            // were supplied, for example "{1}" with a single parameter.
            return new HXmlConfigurationException(string.Format(messageFmt, parameters));
        }

        public static HXmlConfigurationException Create(System.Exception error)
        {
            HArgChecking.VerifyNotNulls(error);
            // The new exception is given only the message text from HException.GetErrorMessage.
            return new HXmlConfigurationException(HException.GetErrorMessage(error));
        }

        #endregion

        #endregion
    }
}
