/*
 * Attribute value dictionary; Configuration is its owner as HXmlConfigurationBase, else null.
 */
using System.Xml.Schema;

namespace CommonHelpers;

public partial class HXmlAttributeValueCollection: HStrictIndexerDictionary<string, string?>
{
    protected HXmlConfigurationBase? Configuration => _configuration as HXmlConfigurationBase;
}
