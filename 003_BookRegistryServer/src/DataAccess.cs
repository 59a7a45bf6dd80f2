using System;
using System.Data.SqlClient;

namespace BookRegistry.Server
{
    /// <summary>
    /// The server's access to its database: the connection string (from the ServiceConfig section)
    /// and the texts of failed operations.
    /// </summary>
    public static class DataAccess
    {
        /// <summary>
        /// Connection of the service to its database: ServerName, DatabaseName and DatabaseLanguage of
        /// the configuration, the service's own (integrated) login.
        /// </summary>
        public static string CurrentDBConnectionString => new SqlConnectionStringBuilder
        {
            DataSource = StartupData.ServerName,
            InitialCatalog = StartupData.DatabaseName,
            IntegratedSecurity = true,
            ApplicationName = Program.AppModuleBaseName + " (Web-service)",
            CurrentLanguage = StartupData.DatabaseLanguage,
            MultipleActiveResultSets = false,
            Pooling = true
        }.ConnectionString;

        /// <summary>
        /// The message of a failed operation for the client; exceptionMessage gets the details (the
        /// method, and in development the exception itself).
        /// </summary>
        public static string GenerateOpFailedMessage(OperationFailedException e, string methodNameOrSignature, out string exceptionMessage)
        {
            exceptionMessage = Program.DevelopmentBehaviour ? $"{methodNameOrSignature}\r\n{e}" : methodNameOrSignature;
            return MSG.OperationError(e);
        }
    }
}
