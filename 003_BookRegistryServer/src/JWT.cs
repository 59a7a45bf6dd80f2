/*
 * Builds a signed JSON Web Token for a user name and role, taking the issuer, audience, key and
 * lifetime from AuthOptions. It returns the encoded token together with its identity, role and
 * expiry as a JwtInfo. The bool overload picks the refresh or access type and calls the enum
 * overload.
 */
using System;
using System.Collections.Generic;
using System.IdentityModel.Tokens.Jwt;
using System.Security.Claims;

using Microsoft.IdentityModel.Tokens;

using CommonHelpers;


namespace BookRegistry.Server
{
internal static class JWT
{
    public static JwtInfo Generate (string userName, string roleName, bool refreshTokenType = false ) =>
       Generate(userName, roleName,
        tokenType: refreshTokenType ? AuthTokenType.Refresh : AuthTokenType.Access );

    public static JwtInfo Generate (string userName, string roleName, AuthTokenType tokenType )
    {
        List<Claim> claims = new List<Claim>
        {
            new Claim(ClaimsIdentity.DefaultNameClaimType, userName),
            new Claim(ClaimsIdentity.DefaultRoleClaimType, roleName),
        };

        // The name and role claim types are the defaults, so claimsIdentity.Name resolves to
        // userName.
        ClaimsIdentity claimsIdentity = new ClaimsIdentity( claims, "Token",
            ClaimsIdentity.DefaultNameClaimType, ClaimsIdentity.DefaultRoleClaimType );
        
        // The same instant serves as notBefore and as the base for expiry. For example, an access
        // token made at 12:00 UTC with a 5-minute lifetime expires at 12:05.
        var now = DateTime.UtcNow;
        TimeSpan lifetimePeriod = AuthOptions.GetLifetimePeriod(tokenType);
        var expires = now.Add(lifetimePeriod);

        var jwt = new JwtSecurityToken(
                issuer: AuthOptions.Issuer,
                audience: AuthOptions.Audience,// in both client- & server-mode soft required to be equal for matching
                claims: claimsIdentity.Claims,
                notBefore: now,
                expires: expires,
                signingCredentials: new SigningCredentials(
                        AuthOptions.GetSymmetricSecurityKey(), SecurityAlgorithms.HmacSha256));

        var encodedJwt = new JwtSecurityTokenHandler().WriteToken(jwt);

        return new JwtInfo( encodedJwt, claimsIdentity.Name.NN(), roleName, expires );
    }
}

}
