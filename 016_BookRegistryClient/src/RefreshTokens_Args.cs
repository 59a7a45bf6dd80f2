/*
 * Request arguments with a single flag, GenerateBothTokens, which is false unless set.
 */
namespace BookRegistry.Client
{
    public class RefreshTokens_Args : ApiArgumentsBase
    {   public bool             GenerateBothTokens
                                {   get; set;
                                }
    }
}
