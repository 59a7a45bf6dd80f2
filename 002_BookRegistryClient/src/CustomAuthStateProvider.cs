/*
 * Answers Blazor's authentication queries from the static Session on every call. An open session
 * yields a principal with name and role claims, and a closed one yields an empty, unauthenticated
 * principal.
 */
using System;
using System.Security;
using System.Security.Claims;
using System.Security.Principal;
using System.Threading.Tasks;

using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components.Authorization;

using BookRegistry.Client.DB;

namespace BookRegistry.Client
{
   /// <summary>
   /// To grant access to <b>AuthorizeView</b> component.
   /// </summary>
   public class CustomAuthStateProvider : AuthenticationStateProvider
   {
      public override Task<AuthenticationState> GetAuthenticationStateAsync()
      {
         Claim[] claims = Session.IsOpen ?
            
            new [] // Two claims:.
            {
               new Claim( ClaimTypes.Name, Session.UserName ),
               new Claim( ClaimTypes.Role, Session.RoleName )
            }
         :
            Array.Empty<Claim>(); // zero claims (i.e. not authenticated yet)

         // A ClaimsIdentity created without an authentication type reports IsAuthenticated as
         // false. The type string is what makes an open session count as signed in.
         ClaimsIdentity identity = Session.IsOpen ?
            new ClaimsIdentity( claims, "Authentication with two roles" ) : new ClaimsIdentity( claims );
         ClaimsPrincipal user = new ClaimsPrincipal( identity );
         return Task.FromResult( new AuthenticationState( user ));
      }
   }
}
