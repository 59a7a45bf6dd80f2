using System;

namespace bratalio;

/// <summary>Extension methods that throw exceptions related to <see cref="XmlConfigurationBase"/>.</summary>
public static class e_xml_configuration
{
    /// <param name="args">Composite format string parameters.</param>
    public static EXmlConfiguration New(string messageFmt, params object[] args) => e_impl<EXmlConfiguration>.New(messageFmt, args);

    /// <summary>
    /// Wraps an existing exception as EXmlConfiguration through e_impl.
    /// </summary>
    public static EXmlConfiguration New(Exception error) => e_impl<EXmlConfiguration>.New(error);
}
