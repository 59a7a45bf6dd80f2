/*
 * Response extending the general API result with optional access and refresh tokens of type
 * GeneratedToken_Info; the second constructor takes its base fields from an existing response
 * through Graft.
 */
namespace BookRegistry.Client
{
    public class RefreshTokens_Response : GeneralApiResponse
    {   public GeneratedToken_Info? AccessToken
                                    {   get; set;
                                    }
        public GeneratedToken_Info? RefreshToken
                                    {   get; set;
                                    }
        public RefreshTokens_Response()
                {
                }

        public RefreshTokens_Response(GeneralApiResponse simpleResponse)
            {   base.Graft(simpleResponse);
            }
    }
}
