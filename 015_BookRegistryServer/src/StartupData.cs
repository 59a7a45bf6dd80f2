/*
 * Reads the database startup settings from Configuration, checks them, and stores them in static
 * properties. A missing or malformed value throws an OperationFailedException that names the
 * parameter. The ConfigParameterError overloads build these exceptions with a common message
 * prefix.
 */
using CommonHelpers;
using System.Security.Cryptography;



namespace BookRegistry.Server
  {
  partial class StartupData
    {
    public static string ServerName {get; private set;}
    public static string DatabaseName {get; private set;}
    public static string DatabaseLanguage {get; private set;}
    public static bool UseInvariantCulture {get; private set;}
    public static string UserPasswordMask {get; private set;}



    /// <summary>
    /// An instance method that writes static properties, so the values it reads are shared
    /// process-wide. Parameters are checked in order, and the first failure is the one reported.
    /// </summary>
    public void ObtainConfigParameters()
      {
      ServerName = Configuration ["DatabaseServer"] ?? throw ConfigParameterError ("DatabaseServer", "Config parameter not found.");
      DatabaseName = Configuration ["DatabaseName"] ?? throw ConfigParameterError ("DatabaseName", "Config parameter not found.");
      DatabaseLanguage = Configuration ["DatabaseLanguage"] ?? throw ConfigParameterError ("DatabaseLanguage", "Config parameter not found.");

      // Only "en" and "ru" pass, and the comparison is case-sensitive, so "EN" is rejected.
      if (DatabaseLanguage != "en" && DatabaseLanguage != "ru")
        throw ConfigParameterError ("DatabaseLanguage", "Configuration parameter value is invalid.");

      var CultureInvariantCode = Configuration ["UseInvariantCulture"];

      if (CultureInvariantCode is null)
        throw ConfigParameterError ("UseInvariantCulture", "Config parameter not found.");

      // Only the exact strings "Yes" and "No" are accepted; "yes" fails, and "No" sets
      // UseInvariantCulture to false.
      if (CultureInvariantCode != "Yes" && CultureInvariantCode != "No")
        throw ConfigParameterError ("UseInvariantCulture", "Configuration parameter value is invalid.");

      UseInvariantCulture = CultureInvariantCode == "Yes";
      }



    /// <summary>
    /// Produces messages such as "startup configuration parameter 'DatabaseName'. Config parameter
    /// not found."
    /// </summary>
    public static OperationFailedException ConfigParameterError (string parameterName, string message)
      => OpFailedExceptionCreator.Create ($"startup configuration parameter '{parameterName}'. {message}");

    public static OperationFailedException ConfigParameterError (string parameterName, string messageFmt, params object [] parameters)
      => OpFailedExceptionCreator.Create ($"startup configuration parameter '{parameterName}'. {messageFmt}", parameters);

    public static OperationFailedException ConfigParameterError (string parameterName, System.Exception e)
      => OpFailedExceptionCreator.Create ($"startup configuration parameter '{parameterName}'. {e.Message}");
    }
  }
