/*
 * Gives subclasses the options, key definitions and parsed results; the parsed-result properties
 * read the Verified members instead of the raw fields.
 */
namespace CommonHelpers
{
    public partial class HCmdLineParametersParser
    {
        protected HCmdLineParametersParseOptions Options => _options;
        protected HSimpleDictionary<string, HCmdLineKeyDefinition> SwitchKeyDefs => _switchKeyDefs;
        [HStrictResult]
        protected HCmdLineParameter[] Parameters => VerifiedParameters;
        [HStrictResult, HReadonlyObject]
        protected HSimpleDictionary<string, HCmdLineParameter> SwitchKeyDictionary => VerifiedSwitchKeyDictionary;
        [HStrictResult]
        protected string[] UnnamedParameters => VerifiedUnnamedParameters;
    }
}
