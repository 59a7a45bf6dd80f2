/*
 * Base class for MVC controllers. Every Do and Do_A overload opens a Call scope named after the
 * action, runs or forwards the body, and closes the scope when the method returns. The forms that
 * take an error-response creator forward it to helpers that turn a failure message into a page
 * model. OnPrepareContext also refreshes the thread culture after the base preparation.
 */
using System;
using System.ComponentModel.DataAnnotations;
using CommonHelpers;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;
using Microsoft.AspNetCore.Mvc;
using MyFlat.DB;

namespace MyFlat
{
   public class MvcControllerBase: XControllerBase
   {
      [
         HAsyncStatic,
      ]
      protected ActionResult Do(string methodNameOrSignature, Func<ActionResult> body) { using var _=Call(methodNameOrSignature); return body(); }

      [
         HAsyncStatic,
      ]
      protected ActionResult Do(Func<ActionResult> body, [CallerMemberName] string methodNameOrSignature=null) { using var _=Call(methodNameOrSignature); return body(); }

      /// <summary>
      /// Opens a Call scope and then calls the CallerMemberName form below, which opens a second,
      /// nested scope under the same name.
      /// </summary>
      [
         HAsyncStatic,
      ]
      protected ActionResult<T> Do<T>(string methodNameOrSignature, Func<string, T> errorResponseCreator, Func<ActionResult<T>> body) where T: class 
         { using var _=Call(methodNameOrSignature); return Do(errorResponseCreator, body, methodNameOrSignature); }

      /// <summary>
      /// Forwards to DoT, which receives the error-response creator.
      /// </summary>
      [
         HAsyncStatic,
      ]
      protected ActionResult<T> Do<T>(Func<string, T> errorResponseCreator, Func<ActionResult<T>> body, [CallerMemberName] string methodNameOrSignature=null) where T: class 
         { using var _=Call(methodNameOrSignature); return DoT(methodNameOrSignature, errorResponseCreator, body); }
      
      ////////////////////////////////

      [
         HAsyncStatic,
      ]
      protected Task<ActionResult> Do_A(string methodNameOrSignature, Func<Task<ActionResult>> bodyA) 
         { using var _=Call(methodNameOrSignature); return Do(null, ()=> bodyA(), methodNameOrSignature); }

      [
         HAsyncStatic,
      ]
      protected Task<ActionResult> Do_A(Func<Task<ActionResult>> bodyA, [CallerMemberName] string methodNameOrSignature=null) 
         { using var _=Call(methodNameOrSignature); return Do_A(methodNameOrSignature, bodyA); }

      [
         HAsyncStatic,
      ]
      protected Task<ActionResult<T>> Do_A<T>(string methodNameOrSignature, Func<string, T> errorResponseCreator, Func<Task<ActionResult<T>>> bodyA) where T: class 
         { using var _=Call(methodNameOrSignature); return Do(errorResponseCreator, bodyA, methodNameOrSignature); } 

      [
         HAsyncStatic,
      ]
      protected Task<ActionResult<T>> Do_A<T>(Func<string, T> errorResponseCreator, Func<Task<ActionResult<T>>> bodyA, [CallerMemberName] string methodNameOrSignature=null) where T: class 
         { using var _=Call(methodNameOrSignature); return Do_A(methodNameOrSignature, errorResponseCreator, bodyA); }
      
      [
         HAsyncStatic,
         HThreadStatic,
      ]
      protected override void OnPrepareContext()
      {
         // The base preparation runs before UpdateCulture, which reads the QueryContext language.
         base.OnPrepareContext();
         LocaleHlp.UpdateCulture();
      }
   }
}
