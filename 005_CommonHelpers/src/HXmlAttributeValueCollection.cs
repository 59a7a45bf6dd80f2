/*
 * Maps XML attribute names to string values. It registers VerifyGetDictionaryItem as the base
 * dictionary's GetItemVerificator, which throws when the checked value is null. With a
 * configuration, the exception carries that configuration's path; otherwise
 * HNullValueExceptionCreator builds it.
 */
using System.Xml;

namespace CommonHelpers
{
    /// <summary>
    /// Represents an <see cref="XmlAttribute"/> values collection.
    /// </summary>
    public class HXmlAttributeValueCollection : HStrictIndexerDictionary<string, string>
    {
        #region static constructor

        static HXmlAttributeValueCollection()
        {
            CommonHelpers_Plus.Access();
        }

        #endregion

        #region properties (protected section)

        protected HXmlConfigurationBase Configuration { get; private set; }

        #endregion

        #region constructors

        public HXmlAttributeValueCollection() : this(null) {}

        public HXmlAttributeValueCollection([HOptional] HXmlConfigurationBase configuration)
        {
            GetItemVerificator = VerifyGetDictionaryItem;
            Configuration      = configuration;
        }

        #endregion

        #region methods (private section)

        void VerifyGetDictionaryItem<TKey, TValue>(TKey key, [HOptional] TValue value)
        {
            // Non-null values pass. For a null value, the key (the attribute name) is formatted
            // into the message.
            if (value != null)
                return;

            string messageFmt = HXmlConfigurationBase.Verbose.XML_ATTRIBUTE_VALUE_NOT_FOUND_BY_NAME_0_ATTRIBUTE;

            // A configuration lets the exception include its path; without one, a plain null-value
            // exception is thrown.
            if (Configuration != null)
                throw Configuration.CreateExceptionWithPath(messageFmt, key);

            throw HNullValueExceptionCreator.Create(messageFmt, key);
        }

        #endregion
    }
}
