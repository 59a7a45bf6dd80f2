/*
 * Serves the anonymous login action and two role-restricted token refresh actions under the
 * "UserAuthorization" route. AuthorizeUser trims and checks the login name, runs
 * UserAuthorization.AuthorizeUser_A and prints any errors and technical details to the console. On
 * success it returns an AuthorizeUser_Response built from the user record. The refresh actions are
 * open only to callers in the matching role, and both delegate to GenerateTokens, which takes the
 * user name from the current identity.
 */
using System.Security.Principal;
using System.Threading.Tasks;

using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.RazorPages;

using CommonHelpers;


namespace BookRegistry.Server
{

[Route("[controller]")]  // "UserAuthorization"
public class UserAuthorizationController : GeneralApiResponseController
{
    [HttpPost("[action]")]
    [AllowAnonymous]
    public Task<object>  AuthorizeUser ( AuthorizeUser_Args args )
        => Do_A( args, async () =>
        {
            string loginName  =  args.LoginName.Trim();
            string password   =  args.Password;

            // An empty or whitespace-only login name is rejected here, before any lookup.
            if ( loginName == "" )
                return  new  GeneralApiResponse( HLocal.TEXT( "Login name was not specified.", "Имя входа не задано." ) );

            UserAuthorization  authorization  =  await UserAuthorization.AuthorizeUser_A ( loginName, password );

            DB.ServiceUser_Info  userInfo  =  authorization.UserInfo;

            if ( userInfo == null || authorization.ErrorMessage != null )
                CON.PrintError( authorization.ErrorMessage );

            if ( authorization.TechMessage != null )
                CON.PrintWarning( authorization.TechMessage );

            // Without UserInfo, the error message and status are returned, or GENERAL_FAILURE if
            // no message was set.
            if ( userInfo == null )
                return  authorization.ErrorMessage != null ? new GeneralApiResponse( authorization.ErrorMessage, authorization.Status ) :  GeneralApiResponse.GENERAL_FAILURE;

            var  rsp =  new  AuthorizeUser_Response( userInfo );

            CON.PrintIntensive( "User \"{0}\"{1} was authorized at {2} (server time).",
                                    userInfo.LoginName, userInfo.IsAdministrator ? " (admin.)" : "", rsp.LoginUtc.ToLocalTime() );
            return rsp;

        }, nameof(AuthorizeUser) );

    [HttpPost("[action]")]
    [Authorize(Roles=General_Role)]
    public object  RefreshTokens_General ( RefreshTokens_Args args )
        => Do( args, () =>
        {
            return  GenerateTokens(forAdminRole:false, args.GenerateBothTokens);

        }, nameof(RefreshTokens_General) );

    [HttpPost("[action]")]
    [Authorize(Roles=Admin_Role)]
    public object  RefreshTokens_Admin ( RefreshTokens_Args args )
        => Do( args, () =>
        {
            return  GenerateTokens(forAdminRole:true, args.GenerateBothTokens);

        }, nameof(RefreshTokens_Admin) );


    private GeneralApiResponse  GenerateTokens ( bool forAdminRole, bool generateBothTokens )
    {
        CON.PrintOperation( generateBothTokens ? "Recreating tokens (access & refresh)" : 
                                                 "Recreating access token" );
        string  userName = User.Identity.NN().Name;

        // A null identity name yields GENERAL_FAILURE instead of a token response.
        if ( userName == null )
            return  GeneralApiResponse.GENERAL_FAILURE;

        // The role comes from which action was called, not from the identity's claims. Each
        // action's Authorize attribute already limits it to that role.
        string  roleName =  forAdminRole ? Admin_Role : General_Role;

        return  new RefreshTokens_Response(userName, roleName, generateBothTokens);
    }
}

}
