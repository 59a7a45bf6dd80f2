/*
 * Request arguments for user authorization, carrying a nullable login name and password alongside
 * the inherited query_Language.
 */
namespace BookRegistry.Client
{
    public class AuthorizeUser_Args : ApiArgumentsBase
    {   public string?          LoginName
                                {   get; set;
                                }
        public string?          Password
                                {   get; set; 
                                }
    }
}
