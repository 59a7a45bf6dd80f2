// ReSharper disable AccessToDisposedClosure
namespace CommonHelpers
{
    public partial class HCmdLineParametersParser
    {
        /// <summary>
        /// Throws for a null key, leaves a missing key to StrictGetValue, and returns the
        /// parameter's own argument array, not a copy.
        /// </summary>
        [HStrictResult]
        protected string[] StrictSwitchKeyArguments(string key)
        {
            if (key == null) throw new ArgumentNullException(nameof(key));
            var param = VerifiedSwitchKeyDictionary.StrictGetValue(key);
            return param.NakedSwitchKeyArguments!;
        }
    }
}
