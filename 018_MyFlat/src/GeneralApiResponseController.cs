/*
 * Base class for API controllers that wraps every action body in the same three steps. It
 * registers an InAction scope, copies the request's query_Language into QueryContext, and then
 * hands the body to the inherited overload that takes only a method name. Do takes
 * GeneralApiResponse bodies, DoDynamic takes arbitrary objects and DoExplicit takes ActionResult
 * bodies. Each comes in synchronous and _A Task forms, non-generic and TItem forms, and with the
 * method name either given first or filled from CallerMemberName. The language is set before the
 * body runs, so anything in the body that reads QueryContext sees it.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using CommonHelpers;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;

namespace MyFlat
{
   [
      ApiController
   ]
   public class GeneralApiResponseController: XControllerBase
   {
      [
         HAsyncStatic,
      ]
      protected object Do(
         ApiArgumentsBase args,
         Func<GeneralApiResponse> body, 
         [CallerMemberName] [HRequired] string methodNameOrSignature = null)
      {
         // The using declaration disposes the InAction when this method returns.
         using var _InAction = InAction.Register();
         ApplyQueryArgsToContext(args);
         // This two-argument call matches no overload in this class, so it resolves to the
         // inherited name-first overload rather than recursing.
         return Do(methodNameOrSignature, body);
      }

      [
         HAsyncStatic,
      ]
      protected object DoDynamic(
         ApiArgumentsBase args,
         Func<object> body,
         [CallerMemberName] [HRequired] string methodNameOrSignature = null)         
      {
         using var _InAction = InAction.Register();
         ApplyQueryArgsToContext(args);
         return DoDynamic(methodNameOrSignature, body);
      }

      [
         HAsyncStatic,
      ]
      protected ActionResult<GeneralApiResponse> DoExplicit(
         ApiArgumentsBase args,
         Func<ActionResult<GeneralApiResponse>> body, 
         [CallerMemberName] [HRequired] string methodNameOrSignature = null) 
      {
         using var _InAction = InAction.Register();
         ApplyQueryArgsToContext(args);
         return DoExplicit(methodNameOrSignature, body);
      }

      [
         HAsyncStatic,
      ]
      protected object Do(
         string methodNameOrSignature, 
         ApiArgumentsBase args,
         Func<GeneralApiResponse> body) 
      {
         using var _InAction = InAction.Register();
         ApplyQueryArgsToContext(args);
         return Do(methodNameOrSignature, body);
      }

      [
         HAsyncStatic,
      ]
      protected object DoDynamic(
         string methodNameOrSignature, 
         ApiArgumentsBase args,
         Func<object> body)         
      {
         using var _InAction = InAction.Register();
         ApplyQueryArgsToContext(args);
         return DoDynamic(methodNameOrSignature, body);
      }

      [
         HAsyncStatic,
      ]
      protected ActionResult<GeneralApiResponse> DoExplicit(
         string methodNameOrSignature, 
         ApiArgumentsBase args,
         Func<ActionResult<GeneralApiResponse>> body) 
      {
         using var _InAction = InAction.Register();
         ApplyQueryArgsToContext(args);
         return DoExplicit(methodNameOrSignature, body);
      }

      [
         HAsyncStatic,
      ]
      protected Task<object> Do_A(
         ApiArgumentsBase args,
         Func<Task<GeneralApiResponse>> bodyA, 
         [CallerMemberName] [HRequired] string methodNameOrSignature = null) 
      {
         // The Task is returned without being awaited, so the InAction is disposed when the Task
         // is handed back, which can be before the body completes.
         using var _InAction = InAction.Register();
         ApplyQueryArgsToContext(args);
         return Do_A(methodNameOrSignature, bodyA);
      }

      [
         HAsyncStatic,
      ]
      protected Task<object> DoDynamic_A(
         ApiArgumentsBase args,
         Func<Task<object>> bodyA,  
         [CallerMemberName] [HRequired] string methodNameOrSignature = null) 
      {
         using var _InAction = InAction.Register();
         ApplyQueryArgsToContext(args);
         return DoDynamic_A(methodNameOrSignature, bodyA);
      }

      [
         HAsyncStatic,
      ]
      protected Task<ActionResult<GeneralApiResponse>> DoExplicit_A(
         ApiArgumentsBase args,
         Func<Task<ActionResult<GeneralApiResponse>>> bodyA, 
         [CallerMemberName] [HRequired] string methodNameOrSignature = null) 
      {
         using var _InAction = InAction.Register();
         ApplyQueryArgsToContext(args);
         return DoExplicit_A(methodNameOrSignature, bodyA);
      }
      
         [
            HAsyncStatic,
         ]
         protected Task<object> Do_A(
            string methodNameOrSignature,
            ApiArgumentsBase args,
            Func<Task<GeneralApiResponse>> bodyA) 
         {
            using var _InAction = InAction.Register();
            ApplyQueryArgsToContext(args);
            return Do_A(methodNameOrSignature, bodyA);
         }

         [
            HAsyncStatic,
         ]
         protected Task<object> DoDynamic_A(
            string methodNameOrSignature,
            ApiArgumentsBase args,
            Func<Task<object>> bodyA)               
         {
            using var _InAction = InAction.Register();
            ApplyQueryArgsToContext(args);
            return DoDynamic_A(methodNameOrSignature, bodyA);
         }

         [
            HAsyncStatic,
         ]
         protected Task<ActionResult<GeneralApiResponse>> DoExplicit_A(
            string methodNameOrSignature,
            ApiArgumentsBase args,
            Func<Task<ActionResult<GeneralApiResponse>>> bodyA) 
         {
            using var _InAction = InAction.Register();
            ApplyQueryArgsToContext(args);
            return DoExplicit_A(methodNameOrSignature, bodyA);
         }

      [
         HAsyncStatic,
         HThreadStatic
      ]
      public static void ApplyQueryArgsToContext(ApiArgumentsBase queryArgs)
      {      
         var queryContext = QueryContext.Current;   
         queryContext.Language = queryArgs.query_Language ?? StartupData.DatabaseLanguage;
      }

      [
         HAsyncStatic,
      ]
      protected object Do<TItem>(
         ApiArgumentsBase args,
         Func<GeneralApiResponse<TItem>> body, 
         [CallerMemberName] [HRequired] string methodNameOrSignature = null) 
      {
         using var _InAction = InAction.Register();
         ApplyQueryArgsToContext(args);
         return Do(methodNameOrSignature, body);
      }
      
      [
         HAsyncStatic,
      ]
      protected object DoDynamic<TItem>(
         ApiArgumentsBase args,
         Func<object> body,
         [CallerMemberName] [HRequired] string methodNameOrSignature = null)         
      {
         using var _InAction = InAction.Register();
         ApplyQueryArgsToContext(args);
         return DoDynamic(methodNameOrSignature, body);
      }

      [
         HAsyncStatic,
      ]
      protected ActionResult<GeneralApiResponse<TItem>> DoExplicit<TItem>(
         ApiArgumentsBase args,
         Func<ActionResult<GeneralApiResponse<TItem>>> body, 
         [CallerMemberName] [HRequired] string methodNameOrSignature = null) 
      {
         using var _InAction = InAction.Register();
         ApplyQueryArgsToContext(args);
         return DoExplicit(methodNameOrSignature, body);
      }

      [
         HAsyncStatic,
      ]
      protected object Do<TItem>(
         string methodNameOrSignature, 
         ApiArgumentsBase args,
         Func<GeneralApiResponse<TItem>> body) 
      {
         using var _InAction = InAction.Register();
         ApplyQueryArgsToContext(args);
         return Do(methodNameOrSignature, body);
      }

      [
         HAsyncStatic,
      ]
      protected object DoDynamic<TItem>(
         string methodNameOrSignature, 
         ApiArgumentsBase args,
         Func<object> body)               
      {
         using var _InAction = InAction.Register();
         ApplyQueryArgsToContext(args);
         return DoDynamic(methodNameOrSignature, body);
      }

      [
         HAsyncStatic,
      ]
      protected ActionResult<GeneralApiResponse<TItem>> DoExplicit<TItem>(
         string methodNameOrSignature, 
         ApiArgumentsBase args,
         Func<ActionResult<GeneralApiResponse<TItem>>> body) 
      {
         using var _InAction = InAction.Register();
         ApplyQueryArgsToContext(args);
         return DoExplicit(methodNameOrSignature, body);
      }

      [
         HAsyncStatic,
      ]
      protected Task<object> Do_A<TItem>(
         ApiArgumentsBase args,
         Func<Task<GeneralApiResponse<TItem>>> bodyA, 
         [CallerMemberName] [HRequired] string methodNameOrSignature = null) 
      {
         using var _InAction = InAction.Register();
         ApplyQueryArgsToContext(args);
         return Do_A(methodNameOrSignature, bodyA);
      }

      [
         HAsyncStatic,
      ]
      protected Task<object> DoDynamic_A<TItem>(
         ApiArgumentsBase args,
         Func<Task<object>> bodyA, 
         [CallerMemberName] [HRequired] string methodNameOrSignature = null) 
      {
         using var _InAction = InAction.Register();
         ApplyQueryArgsToContext(args);
         return DoDynamic_A(methodNameOrSignature, bodyA);
      }

      [
         HAsyncStatic,
      ]
      protected Task<ActionResult<GeneralApiResponse<TItem>>> DoExplicit_A<TItem>(
         ApiArgumentsBase args,
         Func<Task<ActionResult<GeneralApiResponse<TItem>>>> bodyA, 
         [CallerMemberName] [HRequired] string methodNameOrSignature = null) 
      {
         using var _InAction = InAction.Register();
         ApplyQueryArgsToContext(args);
         return DoExplicit_A(methodNameOrSignature, bodyA);
      }

      [
         HAsyncStatic,
      ]
      protected Task<object> Do_A<TItem>(
         string methodNameOrSignature, 
         ApiArgumentsBase args,
         Func<Task<GeneralApiResponse<TItem>>> bodyA) 
      {
         using var _InAction = InAction.Register();
         ApplyQueryArgsToContext(args);
         return Do_A(methodNameOrSignature, bodyA);
      }

      [
         HAsyncStatic,
      ]
      protected Task<object> DoDynamic_A<TItem>(
         string methodNameOrSignature, 
         ApiArgumentsBase args,
         Func<Task<object>> bodyA)                        
      {
         using var _InAction = InAction.Register();
         ApplyQueryArgsToContext(args);
         return DoDynamic_A(methodNameOrSignature, bodyA);
      }

      [
         HAsyncStatic,
      ]
      protected Task<ActionResult<GeneralApiResponse<TItem>>> DoExplicit_A<TItem>(
         string methodNameOrSignature, 
         ApiArgumentsBase args,
         Func<Task<ActionResult<GeneralApiResponse<TItem>>>> bodyA) 
      {
         using var _InAction = InAction.Register();
         ApplyQueryArgsToContext(args);
         return DoExplicit_A(methodNameOrSignature, bodyA);
      } 
   }

}
