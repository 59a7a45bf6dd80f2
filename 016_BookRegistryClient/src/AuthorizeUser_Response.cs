/*
 * Defines the data returned after a login. A token description holds an encoded JWT string,
 * identity and role names and a UTC expiry. The response extends the general API result with user
 * info, a role name, the login time and optional access and refresh tokens of that token type.
 */
namespace BookRegistry.Client
{
    using System;
    using BookRegistry.Client.DB;

    public class GeneratedToken_Info : ApiPropertiesBase
    {   public string?              EncodedJwt
                                    {   get; set;
                                    }
        public string?              IdentityName
                                    {   get; set;
                                    }
        public string?              RoleName
                                    {   get; set;
                                    }
        /// <summary>
        /// ExpirationUtc is a non-nullable DateTime, so when it is unset it reads as
        /// DateTime.MinValue rather than null.
        /// </summary>
        public DateTime             ExpirationUtc
                                    {   get; set;
                                    }
    }

    public class AuthorizeUser_Response : GeneralApiResponse
    {   public ServiceUser_Info?    UserInfo
                                    {   get; set;
                                    }
        public string?              RoleName
                                    {   get; set;
                                    }
        public DateTime             LoginUtc
                                    {   get; set;
                                    }
        public GeneratedToken_Info? AccessToken
                                    {   get; set;
                                    }
        public GeneratedToken_Info? RefreshToken
                                    {   get; set;
                                    }
        public AuthorizeUser_Response()
                {
                }

        /// <summary>
        /// Takes only the base fields from simpleResponse through Graft; UserInfo, RoleName,
        /// LoginUtc and both tokens keep their defaults.
        /// </summary>
        public AuthorizeUser_Response(GeneralApiResponse simpleResponse)
            {   base.Graft(simpleResponse);
            }
    }
}
