/*
 * Builds signed JSON Web Tokens for a user and role and returns each one as a JwtInfo holding the
 * encoded string and its expiry. Issuer, audience, signing key and lifetime all come from
 * AuthOptions.
 */
using Microsoft.IdentityModel.Tokens;
using System;
using System.IdentityModel.Tokens.Jwt;
using System.Security.Claims;



namespace BookRegistry.Server
  {
  internal static class JWT
    {
    /// <summary>
    /// The bool overload maps true to a refresh token and false to an access token.
    /// </summary>
    public static JwtInfo Generate (string userName, string roleName, bool refreshTokenType = false)
      =>Generate (userName, roleName, refreshTokenType ? AuthTokenType.Refresh : AuthTokenType.Access);


    public static JwtInfo Generate (string userName, string roleName, AuthTokenType tokenType)
      {
      TimeSpan LifetimePeriod = AuthOptions.GetLifetimePeriod (tokenType);

      // The TokenType claim records the enum name, for example "Refresh", next to the standard
      // name and role claims.
      var claims = new []
        {
        new Claim (ClaimsIdentity.DefaultNameClaimType, userName),
        new Claim (ClaimsIdentity.DefaultRoleClaimType, roleName),
        new Claim ("TokenType", tokenType.ToString())
        };

      ClaimsIdentity claimIdentity =
        new ClaimsIdentity (claims, "Token", ClaimsIdentity.DefaultNameClaimType, ClaimsIdentity.DefaultRoleClaimType);


      // A single UtcNow value feeds notBefore, expires and the returned expiry, so JwtInfo reports
      // the same end time written into the token; an access token made at 12:00:00 UTC expires at
      // 12:10:00.
      var now = DateTime.UtcNow;
      var token = new JwtSecurityToken
                  (
                  issuer: AuthOptions.Issuer,
                  audience: AuthOptions.Audience,
                  notBefore: now,
                  claims: claimIdentity.Claims,
                  expires: now.Add (LifetimePeriod),
                  signingCredentials: new SigningCredentials
                    (
                    AuthOptions.GetSymmetricSecurityKey(),
                    SecurityAlgorithms.HmacSha256
                    )
                  );

      return new JwtInfo (new JwtSecurityTokenHandler().WriteToken (token),
                          userName,
                          roleName,
                          now.Add (LifetimePeriod)
                          );
      }

    }
  }
