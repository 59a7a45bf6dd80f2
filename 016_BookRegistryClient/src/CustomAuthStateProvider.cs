/*
 * Reports an authentication state built from the static Session on each call. An open session
 * yields a principal with a single Name claim holding the user's login name, under authentication
 * type "CustomAuth".
 */
using CommonHelpers.WASM;
using Microsoft.AspNetCore.Components.Authorization;
using System.Security.Claims;
using System.Threading.Tasks;

namespace BookRegistry.Client
{
    public class CustomAuthStateProvider: AuthenticationStateProvider
    {
        public override Task<AuthenticationState> GetAuthenticationStateAsync()
        {
            ClaimsPrincipal principal;

            if (Session.IsOpen)
            {
                var identity = new ClaimsIdentity(
                    new[]
                    {
                new Claim(ClaimTypes.Name, Session.UserInfo!.NN().LoginName!.NN())
                    },
                    "CustomAuth"
                );
                principal = new ClaimsPrincipal(identity);
            }
            /* anonymous */
            else principal = new ClaimsPrincipal(new ClaimsIdentity());
            // An identity created without an authentication type reports IsAuthenticated as false,
            // so a closed session appears anonymous.
            return Task.FromResult(new AuthenticationState(principal));
        }
    }
}
