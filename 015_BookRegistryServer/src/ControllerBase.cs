using BookRegistry.Server.DB;
using CommonHelpers;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;



namespace BookRegistry.Server
  {
#if BOOKREGISTRY_015_OPFAILEDEXCEPTIONCREATOR // out of the build: 003 OperationFailedException.cs holds the class built
  public static class OpFailedExceptionCreator
    {
    public static OperationFailedException Create
      (
      string messageFmt,
      params object [] parameters
      )
      => new OperationFailedException (messageFmt, parameters);



    public static OperationFailedException Create (Exception error)
      => new OperationFailedException (error);



    public static void Do (Action action)
      {
      try
        {
        action();
        }
      catch (OperationFailedException e)
        {
        throw e;
        }
      catch (Exception error)
        {
        throw new OperationFailedException (error);
        }
      }
    }
#endif



  [ApiController]
  public class GeneralApiResponseController: XControllerBase
    {
    private static string ErrorDetails (string methodNameOrSignature, Exception e)
      => Program.DevelopmentBehaviour ? $"{methodNameOrSignature}\r\n{e}" : methodNameOrSignature;



    [HAsyncStatic]
    protected object Do (ApiArgumentsBase args, Func<GeneralApiResponse> body, [CallerMemberName][HRequired] string methodNameOrSignature = null)
      {
      try
        {
        ApplyQueryArgsToContext (args);

        return body().NN();
        }
      catch (OperationFailedException e)
        {
        return new GeneralApiResponse (DataAccess.GenerateOpFailedMessage (e, methodNameOrSignature, out var exceptionMessage), exceptionMessage);
        }
      catch (Exception e)
        {
        return new GeneralApiResponse (MSG.ServerError (e), ErrorDetails (methodNameOrSignature, e));
        }
      }



    [HAsyncStatic]
    protected object DoDynamic (ApiArgumentsBase args, Func<object> body, [CallerMemberName][HRequired] string methodNameOrSignature = null)
      => Do (args, () => new GeneralApiResponse<dynamic>(body()), methodNameOrSignature);



    [HAsyncStatic]
    protected ActionResult<GeneralApiResponse> DoExplicit (ApiArgumentsBase args, Func<ActionResult<GeneralApiResponse>> body, [CallerMemberName][HRequired] string methodNameOrSignature = null)
      {
      try
        {
        ApplyQueryArgsToContext (args);

        return body().NN();
        }
      catch (OperationFailedException e)
        {
        return new GeneralApiResponse (DataAccess.GenerateOpFailedMessage (e, methodNameOrSignature, out var exceptionMessage), exceptionMessage);
        }
      catch (Exception e)
        {
        return new GeneralApiResponse (MSG.ServerError (e), ErrorDetails (methodNameOrSignature, e));
        }
      }



    [HAsyncStatic] protected object Do (string methodNameOrSignature, ApiArgumentsBase args, Func<GeneralApiResponse> body)
      => Do (args.NN(), body, methodNameOrSignature);



    [HAsyncStatic] protected object DoDynamic (string methodNameOrSignature, ApiArgumentsBase args, Func<object> body)
      => DoDynamic (args.NN(), body, methodNameOrSignature);



    [HAsyncStatic] protected ActionResult<GeneralApiResponse> DoExplicit (string methodNameOrSignature, ApiArgumentsBase args, Func<ActionResult<GeneralApiResponse>> body)
      => DoExplicit (args.NN(), body, methodNameOrSignature);



    [HAsyncStatic]
    protected async Task<object> Do_A (ApiArgumentsBase args, Func<Task<GeneralApiResponse>> bodyA, [CallerMemberName][HRequired] string methodNameOrSignature = null)
      {
      try
        {
        ApplyQueryArgsToContext (args);

        return await bodyA().NN();
        }
      catch (OperationFailedException e)
        {
        return new GeneralApiResponse (DataAccess.GenerateOpFailedMessage (e, methodNameOrSignature, out var exceptionMessage), exceptionMessage);
        }
      catch (Exception e)
        {
        return new GeneralApiResponse (MSG.ServerError (e), ErrorDetails (methodNameOrSignature, e));
        }
      }



    [HAsyncStatic]
    protected Task<object> DoDynamic_A (ApiArgumentsBase args, Func<Task<object>> bodyA, [CallerMemberName][HRequired] string methodNameOrSignature = null)
      => Do_A (args,
              async () => new GeneralApiResponse<object> (await bodyA()),
              methodNameOrSignature);



    [HAsyncStatic]
    protected async Task<ActionResult<GeneralApiResponse>> DoExplicit_A (ApiArgumentsBase args, Func<Task<ActionResult<GeneralApiResponse>>> bodyA, [CallerMemberName][HRequired] string methodNameOrSignature = null)
      {
      try
        {
        ApplyQueryArgsToContext (args);

        return await bodyA().NN();
        }
      catch (OperationFailedException e)
        {
        return new GeneralApiResponse (DataAccess.GenerateOpFailedMessage (e, methodNameOrSignature, out var exceptionMessage), exceptionMessage);
        }
      catch (Exception e)
        {
        return new GeneralApiResponse (MSG.ServerError (e), ErrorDetails (methodNameOrSignature, e));
        }
      }



    [HAsyncStatic] protected Task<object> Do_A (string methodNameOrSignature, ApiArgumentsBase args, Func<Task<GeneralApiResponse>> bodyA)
      => Do_A (args.NN(), bodyA, methodNameOrSignature);



    [HAsyncStatic] protected Task<object> DoDynamic_A (string methodNameOrSignature, ApiArgumentsBase args, Func<Task<object>> bodyA)
      => DoDynamic_A (args.NN(), bodyA, methodNameOrSignature);



    [HAsyncStatic] protected Task<ActionResult<GeneralApiResponse>> DoExplicit_A (string methodNameOrSignature, ApiArgumentsBase args, Func<Task<ActionResult<GeneralApiResponse>>> bodyA)
      => DoExplicit_A (args.NN(), bodyA, methodNameOrSignature);



    [HAsyncStatic, HThreadStatic]
    public static void ApplyQueryArgsToContext (ApiArgumentsBase queryArgs)
      {
      var language = queryArgs.NN().query_Language;

      if (language is not null)
        QueryContext.Assign (new QueryContext ()
          {
          Language = language
          });
      }



    [HAsyncStatic] protected object Do <TItem> (ApiArgumentsBase args, Func<GeneralApiResponse<TItem>> body, [CallerMemberName][HRequired] string methodNameOrSignature = null)
      {
      try
        {
        ApplyQueryArgsToContext (args);

        return body().NN();
        }
      catch (OperationFailedException e)
        {
        return new GeneralApiResponse (DataAccess.GenerateOpFailedMessage (e, methodNameOrSignature, out var exceptionMessage), exceptionMessage);
        }
      catch (Exception e)
        {
        return new GeneralApiResponse (MSG.ServerError (e), ErrorDetails (methodNameOrSignature, e));
        }
      }



    [HAsyncStatic] protected object DoDynamic <TItem> (ApiArgumentsBase args, Func<object> body, [CallerMemberName][HRequired] string methodNameOrSignature = null)
      => Do (args, () => new GeneralApiResponse<TItem>((TItem)body()), methodNameOrSignature);



    [HAsyncStatic] protected ActionResult<GeneralApiResponse<TItem>> DoExplicit <TItem> (ApiArgumentsBase args, Func<ActionResult<GeneralApiResponse<TItem>>> body, [CallerMemberName][HRequired] string methodNameOrSignature = null)
      {
      try
        {
        ApplyQueryArgsToContext (args);

        return body().NN();
        }
      catch (OperationFailedException e)
        {
        return new ObjectResult (new GeneralApiResponse (DataAccess.GenerateOpFailedMessage (e, methodNameOrSignature, out var exceptionMessage), exceptionMessage));
        }
      catch (Exception e)
        {
        return new ObjectResult (new GeneralApiResponse (MSG.ServerError (e), ErrorDetails (methodNameOrSignature, e)));
        }
      }



    [HAsyncStatic] protected object Do<TItem> (string methodNameOrSignature, ApiArgumentsBase args, Func<GeneralApiResponse<TItem>> body)
      => Do (args.NN(), body, methodNameOrSignature);



    [HAsyncStatic] protected object DoDynamic<TItem> (string methodNameOrSignature, ApiArgumentsBase args, Func<object> body)
      => Do (args.NN(), () => new GeneralApiResponse<TItem> ((TItem)body()), methodNameOrSignature);



    [HAsyncStatic] protected ActionResult<GeneralApiResponse<TItem>> DoExplicit<TItem> (string methodNameOrSignature, ApiArgumentsBase args, Func<ActionResult<GeneralApiResponse<TItem>>> body)
      => DoExplicit (args.NN(), body, methodNameOrSignature);



    [HAsyncStatic]
    protected async Task<object> Do_A <TItem> (ApiArgumentsBase args, Func<Task<GeneralApiResponse<TItem>>> bodyA, [CallerMemberName][HRequired] string methodNameOrSignature = null)
      {
      try
        {
        ApplyQueryArgsToContext (args);

        return await bodyA().NN();
        }
      catch (OperationFailedException e)
        {
        return new GeneralApiResponse (DataAccess.GenerateOpFailedMessage (e, methodNameOrSignature, out var exceptionMessage), exceptionMessage);
        }
      catch (Exception e)
        {
        return new GeneralApiResponse (MSG.ServerError (e), ErrorDetails (methodNameOrSignature, e));
        }
      }



    [HAsyncStatic]
    protected Task<object> DoDynamic_A<TItem> (ApiArgumentsBase args, Func<Task<object>> bodyA, [CallerMemberName][HRequired] string methodNameOrSignature = null)
      => Do_A<TItem> (args,
                      async () => new GeneralApiResponse<TItem> ((TItem)await bodyA()),
                      methodNameOrSignature);



    [HAsyncStatic]
    protected async Task<ActionResult<GeneralApiResponse<TItem>>> DoExplicit_A <TItem> (ApiArgumentsBase args, Func<Task<ActionResult<GeneralApiResponse<TItem>>>> bodyA, [CallerMemberName][HRequired] string methodNameOrSignature = null)
      {
      try
        {
        ApplyQueryArgsToContext (args);

        return await bodyA().NN();
        }
      catch (OperationFailedException e)
        {
        return new ObjectResult (new GeneralApiResponse (DataAccess.GenerateOpFailedMessage (e, methodNameOrSignature, out var exceptionMessage), exceptionMessage));
        }
      catch (Exception e)
        {
        return new ObjectResult (new GeneralApiResponse (MSG.ServerError (e), ErrorDetails (methodNameOrSignature, e)));
        }
      }



    [HAsyncStatic] protected Task<object> Do_A <TItem> (string methodNameOrSignature, ApiArgumentsBase args, Func<Task<GeneralApiResponse<TItem>>> bodyA)
      => Do_A (args.NN(), bodyA, methodNameOrSignature);



    [HAsyncStatic] protected Task<object> DoDynamic_A <TItem> (string methodNameOrSignature, ApiArgumentsBase args, Func<Task<object>> bodyA)
      => Do_A (args.NN(), async () => new GeneralApiResponse<TItem> ((TItem)await bodyA()), methodNameOrSignature);



    [HAsyncStatic] protected Task<ActionResult<GeneralApiResponse<TItem>>> DoExplicit_A <TItem> (string methodNameOrSignature, ApiArgumentsBase args, Func<Task<ActionResult<GeneralApiResponse<TItem>>>> bodyA)
      => DoExplicit_A (args.NN(), bodyA, methodNameOrSignature);
    }
  }
