/*
 * Response with nothing beyond the general API result; the second constructor takes its base
 * fields from an existing response through Graft.
 */
namespace BookRegistry.Client
{
    public class UpdateBook_Response : GeneralApiResponse
    {   public UpdateBook_Response()
                {
                }

        public UpdateBook_Response(GeneralApiResponse simpleResponse)
            {   base.Graft(simpleResponse);
            }
    }
}
