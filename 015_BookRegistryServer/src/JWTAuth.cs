/*
 * Token settings used by JWT generation: the issuer and audience names, the signing key, and a
 * lifetime for each token type. JwtInfo is the result object returned for each generated token.
 */
using Microsoft.IdentityModel.Tokens;
using System;



namespace BookRegistry.Server
  {
  internal static class AuthOptions
    {
    public static readonly string Issuer = "BookRegistryServer";
    public static readonly string Audience = "BookRegistryClients";
    public static readonly string Key = "<JWT-SIGNING-KEY-PLACEHOLDER-0000000000>";

    /// <summary>
    /// Access tokens last 10 minutes and refresh tokens 8 hours; GetLifetimePeriod chooses between
    /// the two.
    /// </summary>
    public static readonly TimeSpan LifetimePeriod_Access = TimeSpan.FromMinutes (10);
    public static readonly TimeSpan LifetimePeriod_Refresh = TimeSpan.FromHours (8);



    /// <summary>
    /// The key bytes are the UTF-8 encoding of Key, and each call creates a new key object.
    /// </summary>
    public static SymmetricSecurityKey GetSymmetricSecurityKey()
      => new SymmetricSecurityKey (System.Text.UTF8Encoding.UTF8.GetBytes (Key));

    public static TimeSpan GetLifetimePeriod (bool refreshTokenType)
      => GetLifetimePeriod (refreshTokenType ? AuthTokenType.Refresh : AuthTokenType.Access);

    /// <summary>
    /// Any AuthTokenType value other than Access or Refresh throws ArgumentException naming that
    /// value.
    /// </summary>
    public static TimeSpan GetLifetimePeriod (AuthTokenType tokenType)
      =>tokenType switch
        {
        AuthTokenType.Access => LifetimePeriod_Access,
        AuthTokenType.Refresh => LifetimePeriod_Refresh,
        _ => throw new ArgumentException ($"tokenType = {tokenType}")
        };

    }



  /// <summary>
  /// Read-only result of JWT.Generate: the encoded token, the user and role it was issued for, and
  /// its UTC expiry.
  /// </summary>
  class JwtInfo
    {
    public string EncodedJwt {get;}
    public string IdentityName {get;}
    public string RoleName {get;}
    public DateTime ExpirationUtc {get;}

    public JwtInfo (string encodedJwt, string identityName, string roleName, DateTime expirationUtc)
      {
      EncodedJwt = encodedJwt;
      IdentityName = identityName;
      RoleName = roleName;
      ExpirationUtc = expirationUtc;
      }
    }
  }
