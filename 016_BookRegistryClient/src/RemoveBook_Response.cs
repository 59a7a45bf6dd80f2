/*
 * Response with no fields beyond the general API result; the second constructor fills those
 * through Graft.
 */
namespace BookRegistry.Client
{
    public class RemoveBook_Response : GeneralApiResponse
    {   public RemoveBook_Response()
                {
                }

        public RemoveBook_Response(GeneralApiResponse simpleResponse)
            {   base.Graft(simpleResponse);
            }
    }
}
