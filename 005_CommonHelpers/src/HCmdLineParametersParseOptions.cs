/*
 * Holds the settings for parsing command-line parameters. The constructor sets the three named
 * defaults, which are all true, while IgnoreSwitchKeyDefinitions starts false as a bool's default
 * value. Duplicate makes a shallow member-wise copy and is virtual so that subclasses can override
 * it.
 */
using System;
using System.ComponentModel;

namespace CommonHelpers {
  public class HCmdLineParametersParseOptions {
    public const bool UseInvariantCultureForKeysDefault = true;
    public const bool UseCaseInsensitiveKeysDefault = true;
    public const bool AllowUnnamedParametersDefault = true;

    #region Properties

    [DefaultValue(UseInvariantCultureForKeysDefault)]
    public bool UseInvariantCultureForKeys { get; set; }

    [DefaultValue(UseCaseInsensitiveKeysDefault)]
    public bool UseCaseInsensitiveKeys { get; set; }

    [DefaultValue(AllowUnnamedParametersDefault)]
    public bool AllowUnnamedParameters { get; set; }

    [DefaultValue(false)]
    public bool IgnoreSwitchKeyDefinitions { get; set; }

    #endregion

    #region Construction & Destruction

    public HCmdLineParametersParseOptions()
    {
      UseInvariantCultureForKeys = UseInvariantCultureForKeysDefault;
      UseCaseInsensitiveKeys = UseCaseInsensitiveKeysDefault;
      AllowUnnamedParameters = AllowUnnamedParametersDefault;
    }

    #endregion

    #region Virtual Duplication Methods

    public virtual HCmdLineParametersParseOptions Duplicate() => (HCmdLineParametersParseOptions)MemberwiseClone();

    #endregion

    #region Property-Based Calculations

    /// <summary>
    /// Picks one of four comparers from the two flags; with both defaults true, keys compare by
    /// invariant culture ignoring case.
    /// </summary>
    internal StringComparer KeyComparer =>
        UseInvariantCultureForKeys
        ? (UseCaseInsensitiveKeys ? StringComparer.InvariantCultureIgnoreCase
            : StringComparer.InvariantCulture)
        : (UseCaseInsensitiveKeys ? StringComparer.CurrentCultureIgnoreCase
            : StringComparer.CurrentCulture);

    #endregion
  }
}
