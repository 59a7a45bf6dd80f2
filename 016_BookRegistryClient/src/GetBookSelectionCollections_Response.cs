/*
 * Response carrying five optional lists of lookup items, for authors, categories, genres,
 * publishers and series, on top of the general API result, and constructible from a plain general
 * response.
 */
namespace BookRegistry.Client
{
    using System.Collections.Generic;
    using BookRegistry.Client.DB;

    public class GetBookSelectionCollections_Response : GeneralApiResponse
    {   public List<BookAuthor_Item>? Authors
                                        { get; set; }
        public List<BookCategory_Item>? Categories
                                        { get; set; }
        public List<LiteratureGenre_Item>? Genres
                                        { get; set; }
        public List<BookPublisher_Item>? Publishers
                                        { get; set; }
        public List<BookSeries_Item>? Series
                                        { get; set; }
        public GetBookSelectionCollections_Response()
                {
                }

        /// <summary>
        /// Only the base fields come from simpleResponse through Graft; all five lists stay null.
        /// </summary>
        public GetBookSelectionCollections_Response(GeneralApiResponse simpleResponse)
            {   base.Graft(simpleResponse);
            }
    }
}
