/*
 * Base MVC controller that gives actions a uniform wrapper. Each Do overload forwards to the
 * matching DoExplicit method of XControllerBase, passing the action body, a name for the action
 * and, for typed results, a Func<string, T> named errorResponseCreator. The overloads differ only
 * in argument order: where the name comes last, CallerMemberName fills it with the calling
 * action's name. The _A variants take and return tasks for asynchronous actions.
 */
using CommonHelpers;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;


namespace MyFlat
{
  public class MvcControllerBase: XControllerBase
  {
    [HAsyncStatic]
    protected ActionResult Do(string methodNameOrSignature, Func<ActionResult> body) => DoExplicit(methodNameOrSignature, body);

    [HAsyncStatic]
    protected ActionResult Do(Func<ActionResult> body, [CallerMemberName] string methodNameOrSignature = null) =>
                                       DoExplicit(body, methodNameOrSignature);

    [HAsyncStatic]
    protected ActionResult<T> Do<T>(string methodNameOrSignature, Func<string, T> errorResponseCreator,
                                                                  Func<ActionResult<T>> body) where T : class =>
                                           DoExplicit<T>(methodNameOrSignature, errorResponseCreator, body);

    [HAsyncStatic]
    protected ActionResult<T> Do<T>(Func<string, T> errorResponseCreator, Func<ActionResult<T>> body,
                                     [CallerMemberName] string methodNameOrSignature = null) where T : class =>
                                           DoExplicit<T>(errorResponseCreator, body, methodNameOrSignature);


    [HAsyncStatic]
    protected Task<ActionResult> Do_A(string methodNameOrSignature, Func<Task<ActionResult>> bodyA) => DoExplicit_A(methodNameOrSignature, bodyA);

    [HAsyncStatic]
    protected Task<ActionResult> Do_A(Func<Task<ActionResult>> bodyA, [CallerMemberName] string methodNameOrSignature = null) =>
                                       DoExplicit_A(bodyA, methodNameOrSignature);

    [HAsyncStatic]
    protected Task<ActionResult<T>> Do_A<T>(string methodNameOrSignature, Func<string, T> errorResponseCreator,
                                                                  Func<Task<ActionResult<T>>> bodyA) where T : class =>
                                           DoExplicit_A<T>(methodNameOrSignature, errorResponseCreator, bodyA);

    [HAsyncStatic]
    protected Task<ActionResult<T>> Do_A<T>(Func<string, T> errorResponseCreator, Func<Task<ActionResult<T>>> bodyA,
                                     [CallerMemberName] string methodNameOrSignature = null) where T : class =>
                                           DoExplicit_A<T>(errorResponseCreator, bodyA, methodNameOrSignature);


    [HAsyncStatic]
    [HThreadStatic]
    protected override void OnPrepareContext()
    {
      LocaleHlp.UpdateCulture();
    }

  }
}
