/*
 * Holds the token settings used by JWT generation: issuer, audience, signing key, and the access
 * and refresh lifetimes. Two lookups map a token type, or a refresh flag, to its lifetime.
 */
using System;
using System.Text;
using Microsoft.IdentityModel.Tokens;

using CommonHelpers;

namespace BookRegistry.Server
{

internal static class AuthOptions
{
    public static readonly string Issuer = Program.AppModuleBaseName;

    public static readonly string Audience = "BookRegistry.Client";
    /// <summary>
    /// The key text is created once per process run from a new GUID. Its ASCII bytes form the
    /// symmetric signing key.
    /// </summary>
    public static readonly string Key = Guid.NewGuid().ToString();   // TEST Only
    public static SymmetricSecurityKey GetSymmetricSecurityKey() =>
        new SymmetricSecurityKey( Encoding.ASCII.GetBytes(Key) );

    public static readonly TimeSpan LifetimePeriod_Access = TimeSpan.FromMinutes(5);    // TEST
    public static readonly TimeSpan LifetimePeriod_Refresh = TimeSpan.FromHours(1);

    /// <summary>
    /// Maps true to Refresh and false to Access, then calls the enum overload.
    /// </summary>
    public static TimeSpan GetLifetimePeriod ( bool refreshTokenType ) => 
        GetLifetimePeriod( refreshTokenType ? AuthTokenType.Refresh :  AuthTokenType.Access );

    public static TimeSpan GetLifetimePeriod ( AuthTokenType tokenType ) => tokenType switch
        {
            AuthTokenType.Access => 
                LifetimePeriod_Access,
            AuthTokenType.Refresh => 
                LifetimePeriod_Refresh,
            _ => 
                throw HAssertionFailure.DEAD_BRANCH()
        };
}

}
