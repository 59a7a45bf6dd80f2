/*
 * Reads the ServiceConfig section at startup and publishes the server name, database name,
 * database language and invariant-culture flag through static properties. An instance holds the
 * configuration only so that ObtainConfigParameters can fill the static fields. Each property
 * throws until that call has run, naming itself through CallerMemberName. The ConfigParameterError
 * overloads build messages that cite the parameter and the section.
 */
using System;
using System.Runtime.CompilerServices;
using CommonHelpers;
using DebugCodes;

using Microsoft.Extensions.Configuration;

namespace MyFlat {

    // Startup-time data
    internal class StartupData {
        private const String ConfigSectionName = "ServiceConfig";

        private IConfiguration _Configuration_;
        private IConfigurationSection _ConfigurationSection_;

        private static String _ServerName_;
        private static String _DatabaseName_;
        private static String _DatabaseLanguage_;
        /// <summary>
        /// Nullable, so a flag that was never read is distinct from false.
        /// </summary>
        private static Boolean? _UseInvariantCulture_;

        public StartupData(IConfiguration configuration) => _Configuration_ = configuration;

        public void ObtainConfigParameters() {
            _ServerName_ = this.ObtainConfigParameter<String>(nameof(ServerName));
            _DatabaseName_ = this.ObtainConfigParameter<String>(nameof(DatabaseName));
            _DatabaseLanguage_ = this.ObtainConfigParameter<String>(nameof(DatabaseLanguage));
            // Required by default, so a missing key throws before a null could be cast to bool.
            _UseInvariantCulture_ = this.ObtainConfigParameter<Boolean>(nameof(UseInvariantCulture));
        }

        public static String ServerName => _ServerName_ ?? throw PropertyNotInitializedError();
        public static String DatabaseName => _DatabaseName_ ?? throw PropertyNotInitializedError();
        public static String DatabaseLanguage => _DatabaseLanguage_ ?? throw PropertyNotInitializedError();
        public static Boolean UseInvariantCulture {
            get {
                Boolean? flag = _UseInvariantCulture_;
                if(flag==null) throw PropertyNotInitializedError();
                // flag is known to be non-null here, so GetValueOrDefault returns the stored
                // value.
                return flag.GetValueOrDefault();
            }
        }

        public static OperationFailedException ConfigParameterError(String parameterName, String message) {
            // The doubled braces survive interpolation as {0} and {1}, which are paired with
            // message and parameterName; ConfigSectionName is inserted directly.
            return OpFailedExceptionCreator.Create($"{{0}}\n(Config.parameter: \"{{1}}\" from \"{ConfigSectionName}\" section.)", message, parameterName);
        }
        public static OperationFailedException ConfigParameterError(String parameterName, String messageFmt, params Object[] parameters) {
            return ConfigParameterError(parameterName, HString.FormatAsText(messageFmt, parameters));
        }
        public static OperationFailedException ConfigParameterError(String parameterName, Exception e) {
            return ConfigParameterError(parameterName, HException.GetErrorMessage(e));
        }

        private IConfigurationSection ConfigurationSection {
            get {
                IConfigurationSection section = _ConfigurationSection_;
                if(section==null) {
                    // The result is cached, so GetSection runs once per instance. A missing
                    // section comes back from the configuration library as an empty section, and
                    // its parameters then fail as not defined in ObtainConfigParameter.
                    _ConfigurationSection_ = section = _Configuration_.GetSection(ConfigSectionName);
                    if(section==null) throw OpFailedExceptionCreator.Create($"Configuration section not found: \"{{0}}\".", ConfigSectionName);
                }
                return section;
            }
        }

        [HOptionalResult]
        private R ObtainConfigParameter<R>(String parameterName, Boolean required=true) {
            Object value = null;
            try {
                // GetValue converts the text to R; text that cannot be converted, such as "yes"
                // for Boolean, throws and is reported with the parameter and section names.
                value = ConfigurationSection.GetValue(type: typeof(R), key: parameterName);
            }
            catch(Exception e) {
                throw OpFailedExceptionCreator.Create(
                    $"Can not obtain configuration parameter \"{{0}}\" (section \"{{1}}\").\n{{2}}",
                    parameterName, ConfigSectionName, HException.GetErrorMessage(e)
                );
            }
            // With required set to false, a missing value for a value type R reaches (R)null and
            // throws, so only reference types are usable as optional.
            if(value==null && required) throw ConfigParamNotDefinedError(parameterName);
            return (R)value;
        }

        private static OperationFailedException ConfigParamNotDefinedError(String parameterName) {
            return OpFailedExceptionCreator.Create($"Configuration parameter \"{{0}}\" is not defined (\"{ConfigSectionName}\" section).", parameterName);
        }

        /// <summary>
        /// CallerMemberName fills in the calling property's name, for example "DatabaseName".
        /// </summary>
        private static InvalidOperationException PropertyNotInitializedError([CallerMemberName] [HRequired] String propertyName = null) {
            return HInvOpExceptionCreator.Create($"Startup property \"{{0}}\" has not been initialized (\"{ConfigSectionName}\" section).", HArgChecking.NN(propertyName));
        }

    }
}
