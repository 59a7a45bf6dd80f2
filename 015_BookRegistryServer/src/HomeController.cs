/*
 * Book API endpoints. Each action passes its typed arguments to Do_A with an explicit operation
 * name, and its body awaits the matching DataAccess method. The wrapper applies the request's
 * query language and turns any exception into an error GeneralApiResponse. Every action needs an
 * authenticated user except GetBookSelectionCollections and SelectBooks, which allow anonymous
 * calls.
 */
using BookRegistry.Server.DB;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System.Threading.Tasks;



namespace BookRegistry.Server
  {
  [Authorize]
  public class HomeController: GeneralApiResponseController
    {
    [HttpPost ("[action]")]
    public Task<object> AddBook (AddBook_Input args)
      {
      // The explicit name string is the operation name shown in error responses; args must not be
      // null, because this overload checks it with NN before the wrapper's try block.
      return Do_A ("AddBook", args, async () =>
        {
        return await DataAccess.AddBook_A (args);
        });
      }



    [HttpPost ("[action]")]
    [AllowAnonymous]
    public Task<object> GetBookSelectionCollections (ApiArgumentsBase args)
      {
      return Do_A ("GetBookSelectionCollections", args, async () =>
        {
        return await DataAccess.GetBookSelectionCollections_A ();
        });
      }



    [HttpPost ("[action]")]
    public Task<object> RemoveBook (RemoveBook_Args args)
      {
      return Do_A ("RemoveBook", args, async () =>
        {
        // Only BookID reaches the database call; the whole args object still goes to the wrapper
        // for the language setting.
        return await DataAccess.RemoveBook_A (args.BookID);
        });
      }



    [HttpPost ("[action]")]
    [AllowAnonymous]
    public Task<object> SelectBooks (SelectBooks_Input args)
      {
      return Do_A ("SelectBooks", args, async () =>
        {
        return await DataAccess.SelectBooks_A (args);
        });
      }



    [HttpPost ("[action]")]
    public Task<object> UpdateBook (UpdateBook_Input args)
      {
      return Do_A ("UpdateBook", args, async () =>
        {
        return await DataAccess.UpdateBook_A (args);
        });
      }
    }
  }
