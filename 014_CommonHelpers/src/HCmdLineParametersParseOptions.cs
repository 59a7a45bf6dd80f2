/*
 * Parse options for switch keys: culture and case handling, whether unnamed parameters are
 * allowed, and whether key definitions are ignored. Duplicate copies them, and KeyComparer turns
 * the two key flags into a StringComparer.
 */
using System.ComponentModel;

namespace CommonHelpers;

public partial class HCmdLineParametersParseOptions
{
    public const bool UseInvariantCultureForKeysDefault = true;
    public const bool UseCaseInsensitiveKeysDefault = true;
    public const bool AllowUnnamedParametersDefault = true;

    /// <summary>
    /// DefaultValue is descriptive metadata and does not set the field.
    /// </summary>
    [DefaultValue(true)]
    public bool UseInvariantCultureForKeys {
        get => _useInvariantCultureForKeys;
        set => _useInvariantCultureForKeys = value;
    }

    [DefaultValue(true)]
    public bool UseCaseInsensitiveKeys {
        get => _useCaseInsensitiveKeys;
        set => _useCaseInsensitiveKeys = value;
    }

    [DefaultValue(true)]
    public bool AllowUnnamedParameters {
        get => _allowUnnamedParameters;
        set => _allowUnnamedParameters = value;
    }

    [DefaultValue(false)]
    public bool IgnoreSwitchKeyDefinitions {
        get => _ignoreSwitchKeyDefinitions;
        set => _ignoreSwitchKeyDefinitions = value;
    }

    public virtual HCmdLineParametersParseOptions Duplicate()
    {
        return new HCmdLineParametersParseOptions(this);
    }

    /// <summary>
    /// Picks one of four comparers, e.g. both flags true gives InvariantCultureIgnoreCase and both
    /// false gives CurrentCulture.
    /// </summary>
    internal StringComparer KeyComparer => _useCaseInsensitiveKeys ? (_useInvariantCultureForKeys ? StringComparer.InvariantCultureIgnoreCase: StringComparer.CurrentCultureIgnoreCase):
                                                                     (_useInvariantCultureForKeys ? StringComparer.InvariantCulture: StringComparer.CurrentCulture);
}
