/*
 * Reads the server name, database name and database language from config at startup, validates
 * each one and exposes them as static properties. The rest of the app reads these, for example the
 * language fallbacks in QueryContext and LocaleHlp. The ConfigParameterError overloads build
 * OperationFailedException messages that name the bad parameter, and optional trace logging
 * reports the values obtained.
 */
using System;
using System.Linq;
using CommonHelpers;
using OSConfiguration;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using MyFlat.DB;

using static CommonHelpers.XConvertor;

namespace MyFlat
{
   using System.Diagnostics;

   internal partial class StartupData
   {
      public static string ServerName { get; private set; }
      public static string DatabaseName { get; private set; }
      public static string DatabaseLanguage { get; private set; }

      public static bool UseInvariantCulture=> false; //helps to not surprise a customer, who insert non-localized/invariand (en-EN) stuff into db through managemento tools (e.g. SSMS)

      public void ObtainConfigParameters()
      {
         // Each block reads one required property; a missing or blank value throws before any
         // static property is set.
         string serverName;
         {
            var obtained = config.TryGetProperty("server", out serverName);
            // The message names the C# variable, not the config key: a missing "server" gives
            // "Configuration parameter [serverName] is erroneous: Property not set."
            if(!obtained) throw ConfigParameterError(nameof(serverName), "Property not set.");
            if(serverName.IsNullOrWhiteSpace()) throw ConfigParameterError(nameof(serverName), "Empty value.");
         }

         string databaseName;
         {
            var obtained = config.TryGetProperty("DB-name", out databaseName);
            if(!obtained) throw ConfigParameterError(nameof(databaseName), "Property not set.");
            if(databaseName.IsNullOrWhiteSpace()) throw ConfigParameterError(nameof(databaseName), "Empty value.");
         }

         string databaseLang;
         {
            var obtained = config.TryGetProperty("DB-lang", out databaseLang);
            if(!obtained) throw ConfigParameterError(nameof(databaseLang), "Property not set.");
            if(databaseLang.IsNullOrWhiteSpace()) throw ConfigParameterError(nameof(databaseLang), "Empty value.");
            // The database language must also pass DBHelpers.ValidateLanguage.
            DBHelpers.ValidateLanguage(databaseLang);
         }

         // The static properties are assigned only after all three values pass, so a failure
         // leaves earlier values in place.
         ServerName = serverName;
         DatabaseName = databaseName;
         DatabaseLanguage = databaseLang;

         {
            // Logging is enabled only for "true", "server-and-local" or "local-and-server"; a
            // missing log-it counts as "false".
            var loggable = new[] { "true", "server-and-local", "local-and-server" }.Contains(config.GetProperty("log-it", otherwise:"false"));

            if(loggable)
            {
               var sharedString = $@"Obtained parameters: 
server name: {ServerName}
database name: {DatabaseName}
database language: {DatabaseLanguage}";

               if (loggable)
               {
                  Trace.TraceInformation($@"Flat-registrator started. {sharedString}");
               }
            }
         }
      }
      
      [DebuggerStepThrough]
      public static OperationFailedException ConfigParameterError(string parameterName, string message) => new OperationFailedException(
         $"Configuration parameter [{parameterName}] is erroneous: {message}");
      
      /// <summary>
      /// Formats the message before building the exception, so ("x", "bad {0}", 5) gives
      /// "Configuration parameter [x] is erroneous: bad 5".
      /// </summary>
      [DebuggerStepThrough]
      public static OperationFailedException ConfigParameterError(string parameterName, string messageFmt, params object[] parameters) =>
         ConfigParameterError(parameterName, message:string.Format(messageFmt, parameters));

      /// <summary>
      /// Keeps the original exception as the inner exception.
      /// </summary>
      [DebuggerStepThrough]
      public static OperationFailedException ConfigParameterError(string parameterName, Exception e) => new OperationFailedException(
         $"Configuration parameter [{parameterName}] obtainment error.", e);
   }
}
