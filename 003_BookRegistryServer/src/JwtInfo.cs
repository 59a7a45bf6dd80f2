/*
 * Immutable holder for one generated token: its encoded string, identity name, role name and UTC
 * expiry, all set once in the constructor.
 */
using System;

using CommonHelpers;


namespace BookRegistry.Server
{
internal class JwtInfo
{
    public string EncodedJwt { get; }
    public string IdentityName { get; }
    public string RoleName { get; }
    public DateTime ExpirationUtc { get; }

    public JwtInfo ( string encodedJwt, string identityName, string roleName, DateTime expirationUtc )
    {
        EncodedJwt = encodedJwt;
        IdentityName = identityName;
        RoleName = roleName;
        ExpirationUtc = expirationUtc;
    }
}

}
