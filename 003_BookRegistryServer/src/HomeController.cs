/*
 * Exposes the book registry's HTTP POST actions: adding, updating, removing and selecting books,
 * and fetching the lookup lists used for book selection. Each action passes its arguments, an
 * async body and its action name to the inherited Do_A wrapper. The body awaits EXEC_A on the
 * matching _SP class and wraps the result in a response object. The controller requires
 * authorization, except for the two read actions marked AllowAnonymous.
 */
using System.Threading.Tasks;

using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

using CommonHelpers;
using BookRegistry.Server.DB;


namespace BookRegistry.Server
{

[Authorize]
/* NOTE: A Controller instance will be created separately for every request and disposed!  */
public class HomeController : GeneralApiResponseController
{
    [HttpPost("[action]")]
    public Task<object>  AddBook ( AddBook_Input args )
        => Do_A( args, async () =>
        {
            ( HSPCommandResult  spr, System.Guid  newId ) =  await AddBook_SP.EXEC_A(args);

            var  response = new AddBook_Response(spr);

            // NewId is set only when the call succeeded. On failure the response carries just the
            // result status.
            if ( spr.Success )
                response.NewId = newId;

            return response;

        }, nameof(AddBook) );

    [HttpPost("[action]")]
    [AllowAnonymous]
    public Task<object>  GetBookSelectionCollections ( ApiArgumentsBase args )
        => Do_A( args, async () =>
        {
            HSPResult_5<BookAuthor_Item, BookCategory_Item, LiteratureGenre_Item, BookPublisher_Item, BookSeries_Item>
                spr = await GetBookSelectionCollections_SP.EXEC_A();

            // On failure a plain GeneralApiResponse is returned, without any of the five lists.
            if ( ! spr.Success )
                return new  GeneralApiResponse(spr);

            // List_1 to List_5 follow the order of HSPResult_5's generic arguments: authors,
            // categories, genres, publishers, series.
            return new GetBookSelectionCollections_Response(spr)
            {
                Authors         =  spr.List_1,
                Categories      =  spr.List_2,
                Genres          =  spr.List_3,
                Publishers      =  spr.List_4,
                Series          =  spr.List_5
            };

        }, nameof(GetBookSelectionCollections) );

    [HttpPost("[action]")]
    public Task<object>  RemoveBook ( RemoveBook_Args args )
        => Do_A( args, async () =>
        {
            HSPCommandResult  spr = await RemoveBook_SP.EXEC_A(args.ID);

            return new  RemoveBook_Response(spr);

        }, nameof(RemoveBook) );

    [HttpPost("[action]")]
    [AllowAnonymous]
    public Task<object>  SelectBooks ( SelectBooks_Input args )
        => Do_A( args, async () =>
        {
            HSPResult<SelectBooks_Item>  spr = await SelectBooks_SP.EXEC_A(args);

            return new SelectBooks_Response(spr);

        }, nameof(SelectBooks) );

    [HttpPost("[action]")]
    public Task<object>  UpdateBook ( UpdateBook_Input args )
        => Do_A( args, async () =>
        {
            HSPCommandResult spr = await UpdateBook_SP.EXEC_A(args);

            return new UpdateBook_Response(spr);

        }, nameof(UpdateBook)  );
}

}
