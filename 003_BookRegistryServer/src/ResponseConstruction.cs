using System;
using System.Collections.Generic;
using CommonHelpers;
using BookRegistry.Server.DB;

namespace BookRegistry.Server
{
    // Constructors of the 015 response classes that the 003 controllers call.

    public partial class AuthorizeUser_Response
    {
        public AuthorizeUser_Response() { }

        /// <summary>
        /// The authorized user with the role of its account, the login time and a new pair of tokens
        /// (access and refresh) for that role.
        /// </summary>
        public AuthorizeUser_Response(ServiceUser_Info userInfo)
        {
            Success = true;
            UserInfo = userInfo;
            RoleName = userInfo.IsAdministrator ? ServiceRoleNames.Administrator : ServiceRoleNames.General;
            LoginUtc = DateTime.UtcNow;
            AccessToken = GeneratedTokens.Generate(userInfo.LoginName, RoleName, AuthTokenType.Access);
            RefreshToken = GeneratedTokens.Generate(userInfo.LoginName, RoleName, AuthTokenType.Refresh);
        }
    }

    public partial class RefreshTokens_Response
    {
        public RefreshTokens_Response() { }

        /// <summary>A new access token for the user and role, and a new refresh token when asked for.</summary>
        public RefreshTokens_Response(string userName, string roleName, bool generateBothTokens)
        {
            Success = true;
            AccessToken = GeneratedTokens.Generate(userName, roleName, AuthTokenType.Access);
            RefreshToken = generateBothTokens ? GeneratedTokens.Generate(userName, roleName, AuthTokenType.Refresh) : null;
        }
    }

    public partial class GetBookSelectionCollections_Response
    {
        public GetBookSelectionCollections_Response() { }

        public GetBookSelectionCollections_Response(
            HSPResult_5<BookAuthor_Item, BookCategory_Item, LiteratureGenre_Item, BookPublisher_Item, BookSeries_Item> spResult)
            : base(spResult) { }
    }

    static class GeneratedTokens
    {
        /// <summary>A signed token (JWT) of the given type for the user and role.</summary>
        public static GeneratedToken_Info Generate(string userName, string roleName, AuthTokenType tokenType)
        {
            JwtInfo jwt = JWT.Generate(userName, roleName, tokenType);

            return new GeneratedToken_Info
            {
                EncodedJwt = jwt.EncodedJwt,
                IdentityName = jwt.IdentityName,
                RoleName = jwt.RoleName,
                ExpirationUtc = jwt.ExpirationUtc
            };
        }
    }
}
