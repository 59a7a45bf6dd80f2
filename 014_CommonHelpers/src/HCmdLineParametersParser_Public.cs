// ReSharper disable AccessToDisposedClosure
namespace CommonHelpers
{
    public partial class HCmdLineParametersParser
    {
        [HStrictResult]
        public int ParameterCount => VerifiedParameters.Length;
        [HStrictResult]
        public int SwitchKeyCount => VerifiedSwitchKeyDictionary.Count;
        [HStrictResult]
        public bool HasSwitchKeys => VerifiedSwitchKeyDictionary.Count > 0;
        [HStrictResult]
        public int UnnamedParamCount => VerifiedUnnamedParameters.Length;
        [HStrictResult]
        public bool HasUnnamedParameters => VerifiedUnnamedParameters.Length > 0;

        [HOptionalValue]
        public HCmdLineParameter this[string key] {
            get {
                string idKey = GetSwitchKeyArgsIdentificationKey(key!);
                VerifiedSwitchKeyDictionary.TryGetValue(idKey, out var param);
                return param!;
            }
        }

        public bool ContainsSwitchKey(string key)
        {
            // A null key gives false instead of throwing.
            if (key == null) return false;
            string idKey = GetSwitchKeyArgsIdentificationKey(key);
            return VerifiedSwitchKeyDictionary.ContainsKey(idKey);
        }

        [HStrictResult]
        public HCmdLineParameter StrictGetParameter(string key)
        {
            // Throws HKeyNotFoundException where the indexer would give null.
            return this[key] ?? throw new HKeyNotFoundException(Verbose.Key_0_was_not_found(key.InQuotes()));
        }

        [HOptionalResult]
        public HCmdLineParameter? GetParameterByIdx(int paramIdx)
        {
            // Indexes at or past ParamCount give null; a negative index throws from the array
            // access.
            return paramIdx < ParamCount ? Parameters[paramIdx]: null;
        }

        [HOptionalResult]
        public string[]? GetSwitchKeyArguments(string key)
        {
            // Null for a null or unknown key; otherwise the stored argument array itself.
            if (key == null || !ContainsSwitchKey(key)) return null;
            return StrictSwitchKeyArguments(key);
        }

        public int GetSwitchKeyArgumentCount(string key)
        {
            // A null key, an unknown key and a key without arguments all give 0.
            if (key == null) return 0;
            return this[key]?.SwitchKeyArgumentCount ?? 0;
        }

        [HOptionalResult]
        public int GetSwitchKeyArgCountOrMinusOne(string key)
        {
            if (key == null) return -1;
            return this[key]?.SwitchKeyArgumentCount ?? -1;
        }

        [HStrictResult]
        public string GetSwitchKeyArgument(string key, int idx)
        {
            string[] switchArgs = StrictSwitchKeyArguments(key);
            // Valid indexes run from 0 to the argument count minus 1.
            if (!(idx >= 0 && idx < switchArgs.Length)) throw new HArgumentOutOfRangeException(nameof(idx), idx, Verbose.cls_0__key_1__argument_index_out_of_range(HConsole.Verbose.Switch, key));
            return switchArgs[idx];
        }

        public string GetUnnamedParameter(int idx)
        {
            var unnamedParams = VerifiedUnnamedParameters;
            if (!(idx >= 0 && idx < unnamedParams.Length)) throw new HArgumentOutOfRangeException(nameof(idx), idx, Verbose.Unnamed_parameter_index_is_out_of_range);
            return unnamedParams[idx];
        }

        public string[] GetUnnamedParameters()
        {
            // Returns a copy so callers cannot alter the stored list.
            return (string[])VerifiedUnnamedParameters.Clone();
        }

        public int SwitchKeyDefinitionCount => _switchKeyDefs.Count;

        public string? GetKeyArgConcatenation(string key)
        {
            string[]? keyArgs = GetSwitchKeyArguments(key);
            // Null when IsDefaultOrEmptyArray holds for the arguments; otherwise their
            // ConcatenateKeyArgs form.
            return !keyArgs.IsDefaultOrEmptyArray() ? ConcatenateKeyArgs(keyArgs!): null;
        }

        /// <summary>
        /// Keys come out in command-line order, one per switch parameter. The array starts at
        /// SwitchKeyCount, grows to n * 2 + 1 when more switch parameters than dictionary entries
        /// appear, and is then trimmed; e.g. a count of 2 with 3 switch parameters grows to 5 and
        /// ends at 3.
        /// </summary>
        public string[] GetKeyArray()
        {
            string[] keyArray = new string[SwitchKeyCount];
            // VerifiedSwitchKeyDictionary.Keys does not preserve order.
            int n = 0;
            foreach (var param in Parameters){
                if (param.SwitchKey == null) continue;
                if (n == keyArray.Length) Array.Resize(ref keyArray, n * 2 + 1);
                keyArray[n++] = param.SwitchKey;
            }
            if (n != keyArray.Length) Array.Resize(ref keyArray, n);
            return keyArray;
        }

        /// <summary>
        /// Parallel to GetKeyArray: one entry per switch parameter in order, null where the
        /// parameter has no argument array.
        /// </summary>
        public string?[] GetKeyArgConcatenations()
        {
            string?[] keyArgsArray = new string?[SwitchKeyCount];
            // VerifiedSwitchKeyDictionary.Keys does not preserve order.
            int n = 0;
            foreach (var param in Parameters){
                if (!param.HasSwitchKey) continue;
                string[]? nakedArgs = param.NakedSwitchKeyArguments;
                if (n == keyArgsArray.Length) Array.Resize(ref keyArgsArray, n * 2 + 1);
                keyArgsArray[n] = nakedArgs != null ? ConcatenateKeyArgs(nakedArgs): null;
                n += 1;
            }
            if (n != keyArgsArray.Length) Array.Resize(ref keyArgsArray, n);
            return keyArgsArray;
        }

        /// <summary>
        /// These overloads all reach AddSwitchKeyDefInternal, defaulting to not required and
        /// HCmdLineKeyArgumentation.None.
        /// </summary>
        public void AddSwitchKeyDef(string switchKey)
        {
            AddSwitchKeyDef(switchKey, false);
        }

        public void AddSwitchKeyDef(string switchKey, bool required)
        {
            AddSwitchKeyDefInternal(switchKey, required);
        }

        public void AddSwitchKeyDef(string switchKey, HCmdLineKeyArgumentation argumentation)
        {
            AddSwitchKeyDef(switchKey, false, argumentation);
        }

        public void AddSwitchKeyDef(string switchKey, bool required, HCmdLineKeyArgumentation argumentation)
        {
            AddSwitchKeyDefInternal(switchKey, required, argumentation);
        }

        [HOptionalResult]
        public HCmdLineKeyDefinition? GetSwitchKeyDefinition(string switchKey)
        {
            // A null key gives null; StrictGetSwitchKeyDefinition throws instead.
            if (switchKey == null) return null;
            return GetSwitchKeyDefinitionInternal(switchKey);
        }

        [HStrictResult]
        public HCmdLineKeyDefinition StrictGetSwitchKeyDefinition(string switchKey)
        {
            if (switchKey == null) throw new ArgumentNullException(nameof(switchKey));
            return GetSwitchKeyDefinitionInternal(switchKey) ?? throw new HInvalidOperationException(Verbose.Key_0_was_not_found(switchKey.InQuotes()));
        }

        public HSimpleDictionary<string, HCmdLineKeyDefinition> GetSwitchKeyDefinitions(bool asStrictReadonly = true)
        {
            // Either a strict read-only view or a separate clone of the definitions.
            return asStrictReadonly ? _switchKeyDefs.AsStrictReadonly(): (HSimpleDictionary<string, HCmdLineKeyDefinition>)_switchKeyDefs.Clone();
        }

        public static string ConcatenateKeyArgs([HOptional] params string?[] nakedValues)
        {
            // Null or empty input gives FCmdLineParameter.NoSwitchKeyArgs. Otherwise each value in
            // a cloned array goes through SwitchKeyArgumentsWithQuotingIfRequired, leaving the
            // input untouched, and the results are joined with ','; e.g. "a" and "b" give "a,b"
            // when neither needs quoting.
            int l = nakedValues?.Length ?? 0;
            if (l == 0) return FCmdLineParameter.NoSwitchKeyArgs;
            string[] finalNakedValues = (string[])nakedValues!.Clone();
            for (int i = 0; i < l; ++i){
                finalNakedValues[i] = FCmdLineParametersParser.SwitchKeyArgumentsWithQuotingIfRequired(finalNakedValues[i]);
            }
            return string.Join(SwitchKeyArgumentsSeparator, finalNakedValues);
        }
    }
}
