// ReSharper disable AccessToDisposedClosure
namespace CommonHelpers
{
    public partial class HCmdLineParametersParser
    {
        private void AddSwitchKeyDefInternal(string switchKey, bool required, HCmdLineKeyArgumentation argumentation = HCmdLineKeyArgumentation.None)
        {
            // Rejects null, empty and ':'-containing keys, then stores the definition under the
            // normalized key, which the definition also keeps as its own key.
            if (switchKey == null) throw new ArgumentNullException(nameof(switchKey));
            if (switchKey == "") throw new ArgumentException(Verbose.Switch_Key_argument_cannot_be_an_empty_string);
            if (switchKey.Contains(SwitchKeyFromArgsSeparator)) throw new ArgumentException(Verbose.Separator_character_0_cannot_appear_as_part_of_SwitchKey_argument(SwitchKeyFromArgsSeparator));

            string idKey = GetSwitchKeyArgsIdentificationKey(switchKey);
            _switchKeyDefs.Add(idKey, new HCmdLineKeyDefinition(idKey, required, argumentation));
        }

        [HOptionalResult]
        private HCmdLineKeyDefinition? GetSwitchKeyDefinitionInternal(string key)
        {
            // Lookups normalize the key the same way AddSwitchKeyDefInternal does; the result is
            // null when no definition matches.
            string idKey = GetSwitchKeyArgsIdentificationKey(key);
            _switchKeyDefs.TryGetValue(idKey, out var switchKeyDef);
            return switchKeyDef;
        }
    }
}
