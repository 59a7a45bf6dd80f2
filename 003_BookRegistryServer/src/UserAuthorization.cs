/*
 * Checks a login name and password and yields a UserAuthorization holding either the user record
 * or error details. AuthorizeUser_A trims the name and sends names starting with '$' to the
 * administrator check and all others to the general-user check. Both checks first look the user up
 * through DB.GetServiceUser_SP. General users are verified by comparing masked password bytes with
 * the stored password data, and administrators by opening a database connection with the given
 * credentials. Credential failures are returned, not thrown: the instance then has no UserInfo and
 * carries ErrorMessage, plus Status or TechMessage depending on the path.
 */
using System;
using System.Threading.Tasks;

using System.Data.SqlClient;

using CommonHelpers;


namespace BookRegistry.Server
{
internal class UserAuthorization
{
    /// <summary>
    /// Non-null only on success, so callers test it to tell success from failure.
    /// </summary>
    public DB.ServiceUser_Info  UserInfo { get; private set; }

    public string  ErrorMessage { get; private set; }
    /// <summary>
    /// Copied from the lookup result when the lookup itself failed; otherwise it stays Guid.Empty.
    /// </summary>
    public Guid    Status { get; private set; }

    public string  TechMessage { get; private set; }  // Currently available tech-details sent back to client according to server mode


    public static Task<UserAuthorization>  AuthorizeUser_A ( string loginName, string password )
    {
        // NOTE:
        // In the present implementation user login name would not have leading/trailing/sequential whitespaces in practice.
        // So, to solve this overuse problem simply (i.e. not using "EqualsWX(x, x.Trim())" for every server- and client-side operation),
        // we'll implicitly clean up leading/trailing whitespaces here, and then check the "dangerous" first character.
        loginName = loginName.Trim();

        return  loginName.StartsWith('$') ?
                AuthorizeAdministrator_A(loginName, password) : AuthorizeGeneralUser_A(loginName, password);
    }

    private static async Task<UserAuthorization>  AuthorizeGeneralUser_A ( string loginName, string password )
    {
        // NOTE:
        // Use only with already clenned up login-name, without leading/trailing whitespaces etc.
        // See: "AuthorizeUser_A()".

        if ( loginName.StartsWith('$') )
            throw new ArgumentException("Login-name is incorrect for general user autorization.", nameof(loginName));


        ( HSPCommandResult  spr, DB.ServiceUser_Info  userInfo )  =  await DB.GetServiceUser_SP.EXEC_A(loginName);

        if ( ! spr.Success )
            return  Error(spr);

        // A missing general user gets a localized not-found error without TechMessage. A missing
        // administrator instead goes through AuthorizationFailure_Error.
        if ( userInfo == null )
            return  ErrorFmt( HLocal.TEXT( "User not found: \"{0}\" (login-name).", "Пользователь не обнаружен: \"{0}\" (имя входа)." ),  loginName );

        // The returned record is rechecked against the requested name, ignoring case.
        if ( ! HString.Equals(loginName, userInfo.LoginName, ignoreCase:true) )
            return  AuthorizationFailure_Error( loginName, "Unexpected user name mismatch." );

        byte[]  passwordData = userInfo.PasswordData;

        if ( passwordData == null  ||  passwordData.Length == 0 )
            return  AuthorizationFailure_Error(loginName, "Password data is unavailable.");

        byte[]  maskedPassword = PasswordMasking.MaskUserPassword(password);

        // A null mask (a password over 30 characters) or a length that differs from the stored
        // data falls through to the incorrect-password error.
        if ( maskedPassword != null  &&  maskedPassword.Length == passwordData.Length )
        {
            bool  matches = true;
            int i = 0;
            while ( i < maskedPassword.Length )
            {
                if ( maskedPassword[i] != passwordData[i] )
                {
                    matches = false;
                    break;
                }
                i++;
            }

            // Beyond the byte comparison, unmasking the stored data must also give back exactly
            // the supplied password.
            if ( matches  &&  password == PasswordMasking.UnmaskUserPassword(passwordData) )
                return new UserAuthorization() { UserInfo = userInfo };
        }

        return  AuthorizationFailure_Error(loginName, "Incorrect password.");
    }

    private static async Task<UserAuthorization>  AuthorizeAdministrator_A ( string loginName, string password )
    {
        if ( ! loginName.StartsWith('$') )
            throw new ArgumentException("Login-name is incorrect for admin-user authorization.", nameof(loginName));

        ( HSPCommandResult  spr, DB.ServiceUser_Info  userInfo )  =  await DB.GetServiceUser_SP.EXEC_A(loginName);

        if ( ! spr.Success )
            return  Error(spr);

        if ( userInfo == null )
            return   AuthorizationFailure_Error(loginName, "User not found: \"" + loginName + "\" (administration login-name).");

        // NOTE:
        // This code block verifies the administrative user account by connecting to the database server.
        {
            // Pooling is off, so this check opens a new physical connection with the supplied
            // credentials rather than reusing a pooled one. A null password becomes an empty
            // string.
            var  connectionStringBuilder = new SqlConnectionStringBuilder
            {
                DataSource = StartupData.ServerName,
                UserID = loginName,
                Password = password ?? "",
                IntegratedSecurity = false,
                ApplicationName = Program.AppModuleBaseName + " (Web-service)",
                CurrentLanguage = StartupData.DatabaseLanguage,
                MultipleActiveResultSets = false,
                Pooling = false
            };

            var  connection = new SqlConnection(connectionStringBuilder.ConnectionString);

            try
            {
                using ( connection )
                {
                    await connection.OpenAsync();
                    connection.Close();
                }
            }
            catch ( Exception error )
            {
                // Any failure to open, such as rejected credentials or an unreachable server,
                // becomes an authorization failure with the exception text as TechMessage.
                return  AuthorizationFailure_Error( loginName, HException.GetErrorMessage(error) );
            }
        }

        return  new UserAuthorization() { UserInfo = userInfo };
    }


    private static UserAuthorization  Error ( string message ) => new UserAuthorization() { ErrorMessage = message };
    /// <summary>
    /// Carries the failed result's message and status, and leaves TechMessage null.
    /// </summary>
    private static UserAuthorization  Error ( HSPCommandResult spr ) => new UserAuthorization() { ErrorMessage = spr.ErrorMessage, Status = spr.Status };
    private static UserAuthorization  ErrorFmt ( string messageFmt, params object[] parameters ) =>
                                                                    Error( HString.FormatAsText(messageFmt, parameters) );


    /// <summary>
    /// Adds the login name on a new line, e.g. "Authorization has failed.\n(Login name: "x".)".
    /// </summary>
    private static UserAuthorization  ErrorWithLoginName ( string loginName, string message ) => new UserAuthorization()
            { ErrorMessage = HString.FormatAsText( HLocal.TEXT( "{0}\n(Login name: \"{1}\".)", "{0}\n(Имя входа: \"{1}\".)" ), message, loginName ) };
    private static UserAuthorization  ErrorWithLoginNameFmt ( string loginName, string messageFmt, params object[] parameters ) =>
                                                        ErrorWithLoginName( loginName, HString.FormatAsText(messageFmt, parameters) );

    private static UserAuthorization  AuthorizationFailure_Error ( string loginName, string techMessage = null )
    {
        // The technical detail is appended to the user-facing text only under development
        // behaviour. TechMessage is set either way.
        var  response = ErrorWithLoginNameFmt( loginName, HLocal.TEXT( "Authorization has failed.{0}", "Авторизация потерпела неудачу.{0}" ),
                        Program.DevelopmentBehaviour && techMessage != null ? "\n" + techMessage : "" );
        response.TechMessage = techMessage;
        return  response;
    }
}

}
