using System;

namespace bratalio;

/// <summary>Represents exceptions of <see cref="XmlConfigurationBase"/>.</summary>
public class EXmlConfiguration : Exception
{
    /// <inheritdoc/>
    public EXmlConfiguration() : base()
    {
    }

    /// <inheritdoc/>
    public EXmlConfiguration(string message) : base(message.TXT())
    {
    }

    /// <inheritdoc/>
    public EXmlConfiguration(string message, Exception innerException) : base(message.TXT(), innerException)
    {
    }
}
