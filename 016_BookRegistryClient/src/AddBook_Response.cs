/*
 * Extends the general API response with a nullable Guid, and can take its base fields from an
 * existing general response passed to the base Graft method.
 */
namespace BookRegistry.Client
{
    using System;

    public class AddBook_Response : GeneralApiResponse
    {   public Guid?                NewId;

        public AddBook_Response()
                {
                }

        public AddBook_Response(GeneralApiResponse simpleResponse)
            {   base.Graft(simpleResponse);
            }
    }
}
