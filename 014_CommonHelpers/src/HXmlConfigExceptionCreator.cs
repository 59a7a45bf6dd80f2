/*
 * Static factory forwarding a formatted message or an inner exception to
 * HXmlConfigurationException.Create.
 */
namespace CommonHelpers
{
    public static class HXmlConfigExceptionCreator
    {
        public static HXmlConfigurationException Create(string messageFmt, params object[] parameters)
        {
            return HXmlConfigurationException.Create(messageFmt, parameters);
        }

        public static HXmlConfigurationException Create(Exception error)
        {
            return HXmlConfigurationException.Create(error);
        }
    }
}
