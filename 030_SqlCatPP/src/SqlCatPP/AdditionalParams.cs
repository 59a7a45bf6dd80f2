/*
 * Reads optional settings from environment variables named "SqlCatPP." plus a parameter name, and
 * rejects unknown ones. Each Obtain method trims the value. When the value is missing or
 * whitespace, the method returns false and leaves the caller's ref value untouched, so whatever
 * the caller preloaded survives. VerifyNames scans every environment variable for the prefix and
 * checks each suffix against the supported list. Malformed values and unknown names both raise
 * OperationFailedException naming the full variable.
 */
using System;
using CommonHelpers;

namespace SqlCatPP
{
    internal static class AdditionalParams
    {
        public static string NamePrefix { get { return "SqlCatPP."; } }
        /// <summary>
        /// Nothing in this class applies these constants; a value reaches an Obtain method only
        /// through its ref argument.
        /// </summary>
        public static class DefaultValues
        {
            public const bool InsertSetVarComments = true;
            public const bool UnfoldEnvironmentVars = true;
            public const bool ProcessDirectives = false;
            public const bool OrderListErrorAsWarn = false;
            public const bool AllowEmptyResult = false;
            public const bool DefaultInputEncodingUTF8 = true;
            public const bool CheckInputForANSI = false;
            public const bool OutputAsANSI = false;
            public const bool Generated_GenerationOn = false;
            public const bool Generated_CleanAllSQL = false;
            public const bool Generated_OrderedWithCleanup = false;
            public const char Generated_OrderHeadingChar = '0';
            public const bool Generated_EmbedFileNamesToOrder = false;
            public const bool Generated_RestoreDateIfSameContent = false;
        }
        /// <summary>
        /// Suffixes appended to NamePrefix; the Generated ones keep their dot, so the full variable
        /// is, for example, "SqlCatPP.Generated.FolderPath".
        /// </summary>
        public static class Names
        {
            public const string InsertSetVarComments = "InsertSetVarComments";
            public const string UnfoldEnvironmentVars = "UnfoldEnvironmentVars";
            public const string ProcessDirectives = "ProcessDirectives";
            public const string OrderListErrorAsWarn = "OrderListErrorAsWarn";
            public const string AllowEmptyResult = "AllowEmptyResult";
            public const string DefaultInputEncodingUTF8 = "DefaultInputEncodingUTF8";
            public const string CheckInputForANSI = "CheckInputForANSI";
            public const string OutputAsANSI = "OutputAsANSI";
            public const string OutputFolderPath = "OutputFolderPath";
            public const string OutputFileName = "OutputFileName";
            public const string Generated_GenerationOn = "Generated.GenerationOn";
            public const string Generated_FolderPath = "Generated.FolderPath";
            public const string Generated_CleanAllSQL = "Generated.CleanAllSQL";
            public const string Generated_OrderedWithCleanup = "Generated.OrderedWithCleanup";
            public const string Generated_OrderHeadingChar = "Generated.OrderHeadingChar";
            public const string Generated_EmbedFileNamesToOrder = "Generated.EmbedFileNamesToOrder";
            public const string Generated_RestoreDateIfSameContent = "Generated.RestoreDateIfSameContent";
        }
        public static bool ObtainStr(string name, ref string value)
        {
            string str = EnvironmentVariableValue(name);
            if (string.IsNullOrWhiteSpace(str))
                return false;
            value = str;
            return true;
        }
        public static bool ObtainChar(string name, ref char value)
        {
            string str = EnvironmentVariableValue(name);
            if (string.IsNullOrWhiteSpace(str))
                return false;
            // Exactly one character must remain after trimming: " x " gives 'x', while "xy"
            // throws.
            if (str.Length != 1)
                throw AdditionalParamObtainmentError(name);
            value = str[0];
            return true;
        }
        public static bool ObtainFlag(string name, ref bool value)
        {
            string str = EnvironmentVariableValue(name);
            if (string.IsNullOrWhiteSpace(str))
                return false;
            // Only "1" and "0" are accepted; "true" or "yes" throw rather than being read as
            // flags. Example: " 1 " is trimmed to "1" and sets true.
            if (str == "1") 
                value = true; 
            else if (str == "0")
                value = false;
            else
                throw AdditionalParamObtainmentError(name);
            return true;
        }
        public static void VerifyNames()
        {
            foreach (object key in Environment.GetEnvironmentVariables().Keys)
            {
                string varName = key as string;
                // The prefix test ignores case, so a variable such as "sqlcatpp.Foo" is checked
                // too and, being unsupported, throws.
                if (!string.IsNullOrEmpty(varName) && varName.StartsWith(NamePrefix, StringComparison.InvariantCultureIgnoreCase))
                    VerifyNameSupported(varName);
            }
        }

        #region Privates...
        private static string ComposeName(string name)
        {
            return NamePrefix + name;
        }
        static OperationFailedException AdditionalParamObtainmentError(string name)
        {
            return OpFailedExceptionCreator.Create("Incorrect value of additional parameter (environment variable): \"{0}\" (look syntax).", ComposeName(name));
        }
        private static void VerifyNameSupported(string varName)
        {
            // Cuts the prefix by its length of 9 characters, whatever case it was written in; the
            // remaining name is then matched ignoring case.
            string name = varName.Substring(NamePrefix.Length); //-V3101
            if (!Array.Exists(_SupportedParameters_, (string nm) => HString.Equals(nm, name, true)))
                throw OpFailedExceptionCreator.Create("Unknown/unsupported additional parameter (environment variable): \"{0}\" (look syntax).", ComposeName(name));
        }
        private static string EnvironmentVariableValue(string name)
        {
            string envValStr = Environment.GetEnvironmentVariable(ComposeName(name));
            // Null means the variable is not set; trimming here is why surrounding spaces never
            // reach the value checks.
            return (envValStr != null) ? envValStr.Trim() : null;
        }

        /// <summary>
        /// Every name in Names must appear here, or VerifyNames rejects a variable that the Obtain
        /// methods would otherwise read.
        /// </summary>
        private static readonly string[] _SupportedParameters_ = { Names.InsertSetVarComments, Names.UnfoldEnvironmentVars, Names.ProcessDirectives, Names.OrderListErrorAsWarn, Names.AllowEmptyResult, Names.DefaultInputEncodingUTF8, Names.CheckInputForANSI, Names.OutputAsANSI, Names.OutputFolderPath, Names.OutputFileName, Names.Generated_GenerationOn, Names.Generated_FolderPath, Names.Generated_CleanAllSQL, Names.Generated_OrderedWithCleanup, Names.Generated_OrderHeadingChar, Names.Generated_EmbedFileNamesToOrder, Names.Generated_RestoreDateIfSameContent, };
        #endregion
    }

}
