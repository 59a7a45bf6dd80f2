/*
 * Login and token-refresh endpoints under the controller's route. AuthorizeUser accepts anonymous
 * callers. On success it returns an access token, a refresh token and the user's info, wrapped by
 * DoDynamic_A in a dynamic GeneralApiResponse.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System.Threading.Tasks;



namespace BookRegistry.Server
  {
  [Route ("[controller]")]
  public class UserAuthorizationController: GeneralApiResponseController
    {
    [HttpPost ("[action]")]
    [AllowAnonymous]
    public Task<object> AuthorizeUser (AuthorizeUser_Args args)
      {
      return DoDynamic_A ("AuthorizeUser", args, async () =>
        {
        UserAuthorization UserAuth;

        UserAuth = await UserAuthorization.AuthorizeUser_A (args.LoginName, args.UserPassword);

        // A null UserInfo marks a failed login; throwing OperationFailedException makes the
        // wrapper return an error response carrying that stored message instead of tokens.
        if (UserAuth.UserInfo is null)
          throw OpFailedExceptionCreator.Create (UserAuth.ErrorMessage);

        JwtInfo JWT_Access = JWT.Generate (UserAuth.UserInfo.LoginName, UserAuth.UserInfo.RoleName);

        // Same name and role as the access token, but this refresh token lasts 8 hours instead of
        // 10 minutes.
        JwtInfo JWT_Refresh = JWT.Generate (UserAuth.UserInfo.LoginName, UserAuth.UserInfo.RoleName, true);

        return new
          {
          AccessToken = JWT_Access.EncodedJwt,
          RefreshToken = JWT_Refresh.EncodedJwt,
          UserInfo = UserAuth.UserInfo
          };
        });
      }



    /// <summary>
    /// The two refresh actions share RefreshTokens and differ only in the role they require, so a
    /// caller must use the one that matches the role claim in its token.
    /// </summary>
    [HttpPost ("[action]")]
    [Authorize (Roles = "General")]
    public object RefreshTokens_General (RefreshTokens_Args args)
      {
      return RefreshTokens (args);
      }



    [HttpPost ("[action]")]
    [Authorize (Roles = "Administrator")]
    public object RefreshTokens_Admin (RefreshTokens_Args args)
      {
      return RefreshTokens (args);
      }
    }
  }
