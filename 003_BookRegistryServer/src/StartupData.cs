/*
 * Reads the service settings from the ServiceConfig section of the application configuration and
 * publishes them as static properties for the rest of the server. A StartupData instance is built
 * around the configuration, and ObtainConfigParameters must run before any property is read; until
 * then each property throws InvalidOperationException naming itself. Each value goes through
 * ObtainConfigParameter, which uses the lazily cached section and converts the raw text to the
 * requested type. It turns lookup failures, conversion failures and missing required keys into
 * OperationFailedException carrying the parameter and section names. The backing fields are
 * static, so the values are shared process-wide and a later call overwrites them.
 */
using System;
using Microsoft.Extensions.Configuration;

using static CommonHelpers.HString;
using static CommonHelpers.HException;
using static CommonHelpers.HVerify;
using static CommonHelpers.HArgChecking;
using static CommonHelpers.HInvOpExceptionCreator;
using CommonHelpers;

namespace BookRegistry.Server
{                                                                                //exceptions 2021-01-16
    /*<T>*/
    internal class StartupData
    {
        //=[Configuration]=============================
        private const string ConfigSectionName = "ServiceConfig";

        //------[Constructor]------------------
        private IConfiguration? _Configuration_;

        /// <summary>
        /// Cached on first access by the ConfigurationSection property and reused for every later
        /// parameter lookup.
        /// </summary>
        private IConfigurationSection? _ConfigurationSection_;

        //-------------------------------
        public /*<T>*/ StartupData( IConfiguration configuration )
        {
            // Only stored here; nothing is read from it until ObtainConfigParameters runs.
            _Configuration_ = configuration;
        }

        //-------------------------------
        public void ObtainConfigParameters()
        {
            //---
            _ServerName_ = ObtainConfigParameter<string>( nameof( ServerName ) );

            //---
            _DatabaseName_ = ObtainConfigParameter<string>( nameof( DatabaseName ) );

            //---
            _DatabaseLanguage_ = ObtainConfigParameter<string>( nameof( DatabaseLanguage ) );

            //---
            _UseInvariantCulture_ = ObtainConfigParameter<bool>( nameof( UseInvariantCulture ) );

            //---
            _UserPasswordMask_ = ObtainConfigParameter<string>( nameof( UserPasswordMask ) );
        }

        //=[Service Config.State]======================
        public static string ServerName => _ServerName_ ?? throw PropertyNotInitializedError();

        public static string DatabaseName => _DatabaseName_ ?? throw PropertyNotInitializedError();

        public static string DatabaseLanguage => _DatabaseLanguage_ ?? throw PropertyNotInitializedError();

        /// <summary>
        /// The nullable backing field lets a value that was never read be told apart from a real
        /// false; the ?? throw fires only while the field is still null.
        /// </summary>
        public static bool UseInvariantCulture => _UseInvariantCulture_ ?? throw PropertyNotInitializedError();

        public static string UserPasswordMask => _UserPasswordMask_ ?? throw PropertyNotInitializedError();

        //-----------------------------
        private static string? _ServerName_;

        private static string? _DatabaseName_;

        private static string? _DatabaseLanguage_;

        private static string? _UserPasswordMask_;

        private static bool? _UseInvariantCulture_;

        //=[Auxilliary]================================
        public static OperationFailedException ConfigParameterError( string parameterName, string message ) =>
                                              OpFailedExceptionCreator.Create(
                                                            "{0}\n" +
                                                            "(Config.parameter: \"{1}\" from \"{2}\" section.)",
                                                            message,
                                                            parameterName,
                                                            ConfigSectionName );

        /// <summary>
        /// Formats messageFmt with the parameters first, then wraps the resulting text with the
        /// parameter and section names through the string overload.
        /// </summary>
        public static OperationFailedException ConfigParameterError( string parameterName, string messageFmt, params object[] parameters ) =>
                                              ConfigParameterError( parameterName, FormatAsText(messageFmt, parameters) );

        /// <summary>
        /// Passes only the exception's message text on, so the exception object itself is not
        /// handed to the creator.
        /// </summary>
        public static OperationFailedException ConfigParameterError( string parameterName, Exception e ) =>
                                              ConfigParameterError( parameterName, GetErrorMessage(e) );

        //=[Operational support]=======================
        private IConfigurationSection ConfigurationSection
        {
            get
            {
                // The section is fetched once and kept in the field, so later reads skip the
                // lookup.
                return  _ConfigurationSection_ ??
                        (_ConfigurationSection_ = _Configuration_!.GetSection(ConfigSectionName)) ??
                        throw OpFailedExceptionCreator.Create( 
                                                            "Configuration section not found: \"{0}\".", 
                                                            ConfigSectionName );
            }
        }

        //+++++++++++++
        [HOptionalResult]
        private R? ObtainConfigParameter<R>( string parameterName, bool required = true )
        {
            // Each call in ObtainConfigParameters leaves required at its default of true, so there
            // a missing key always throws instead of yielding null.
            object? paramValueObj = null;

            try
            {
              #pragma warning disable CS8600, CS8603

                // GetValue converts the raw text to R, for example "true" to true for a bool, and
                // gives null when the key is absent. A conversion failure throws, and the catch
                // below rewraps it with the parameter and section names.
                paramValueObj = ConfigurationSection.GetValue( typeof(R),
                                                               parameterName );
              #pragma warning restore CS8600, CS8603
            }
            catch(Exception e)
            {
                throw OpFailedExceptionCreator.Create( 
                                                "Can not obtain configuration parameter \"{0}\" (\"{1}\" section).\n" +
                                                "{2}",
                                                parameterName,
                                                ConfigSectionName,
                                                GetErrorMessage(e) );
            }

            //---
            if( paramValueObj is null  &&  required )
                throw ConfigParamNotDefinedError( parameterName );
            //- - - - - - - -
            return (R?) paramValueObj;
        }

        /// <summary>
        /// Used when the key is absent, as opposed to present but unconvertible, which the catch in
        /// ObtainConfigParameter reports.
        /// </summary>
        private static OperationFailedException ConfigParamNotDefinedError( string parameterName ) =>
                                               OpFailedExceptionCreator.Create(
                                                                        "Configuration parameter \"{0}\" is not defined (\"{1}\" section).",
                                                                        parameterName,
                                                                        ConfigSectionName );

        /// <summary>
        /// CallerMemberName fills in the property that found its field unset; for example, reading
        /// DatabaseName too early produces a message naming "DatabaseName".
        /// </summary>
        private static InvalidOperationException PropertyNotInitializedError( [System.Runtime.CompilerServices.CallerMemberName] string? parameterName = null ) =>
                                                HInvOpExceptionCreator.Create(
                                                                        "Startup property \"{0}\" has not been initialized (\"" + ConfigSectionName + "\" section).",
                                                                        NN(parameterName) );
    }
}
