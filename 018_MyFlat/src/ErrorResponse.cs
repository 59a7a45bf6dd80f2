using System;
using System.Collections.Generic;
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Mvc.Razor;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Mvc.RazorPages;
using CommonHelpers;
using Newtonsoft.Json;

namespace MyFlat
{
   public partial class GeneralApiResponse: HPropertyNNBase
   {
      public const string SpecialCategory_ServerError = "server_error";

      public static readonly Guid Status_GeneralFailure = Guid.Parse("84133332-4C68-43B4-801E-D8161F4FD5D9");

      public static string ErrorMsg_GeneralFailure => "General failure.";
      public static string UndefinedMessage_SuccessfulCompletion => "Successfull communication";
      public static string UndefinedErrorMessage => "Unknown error";

      public static GeneralApiResponse GENERAL_FAILURE => ERROR(Status_GeneralFailure, ErrorMsg_GeneralFailure);

      public static GeneralApiResponse ERROR(string messageFmt, params object[] parameters) => ERROR(Status_GeneralFailure, messageFmt, parameters);
      
      public static GeneralApiResponse ERROR([HOptional] Guid status, string messageFmt, params object[] parameters)
      {
         var text = parameters.Length == 0 ? 
            messageFmt : string.Format(messageFmt, parameters);

         return new()
         {
            Success = false,
            Message = text,
            Status = status,
         };
      }

      [ 
         JsonIgnore
      ]
      public bool Success { get; protected set; }

      [
         JsonIgnore
      ]
      public string Message { get; protected set; }

      [ 
         JsonIgnore,
         HOptionalValue
      ]
      public Guid Status {get; protected set; }

      [
         JsonIgnore
      ]
      public string SpecialCategory { get; protected set; }

      [
         JsonIgnore
      ]
      public bool HasError=> !Success;

      [
         JsonIgnore
      ]
      public string ErrorMessage=> HasError ? Message : UndefinedErrorMessage;

      [
         JsonIgnore
      ]
      public bool IsServerError => SpecialCategory == SpecialCategory_ServerError;
   }

   public partial class GeneralApiResponse<TItem>: GeneralApiResponse
   {
      [
         JsonIgnore
      ]
      public bool HasItems => Items != null && Items.Count > 0;

      [
         JsonIgnore
      ]
      public List<TItem> Items { get; protected set; }

      [
         JsonIgnore,
         HStrictResult,
      ]
      public List<TItem> ItemsNN => Items.NN();

      public static GeneralApiResponse<TItem> CreateServerError(string errorMessage) => new GeneralApiResponse<TItem>
      {
         SpecialCategory = SpecialCategory_ServerError,
         Success = false,
         Message = errorMessage,
         Status = Status_GeneralFailure, 
      };
   }

#if MYFLAT_018_HTMLHELPERS // an older copy of 029's HTMLHelpers (029's is built)
   public static class HTMLHelpers
   {
      public static HtmlString IncludeHelperScripts(this IHtmlHelper html) => new HtmlString($@"
         <script type=""text/javascript"">

            function setCookie(name, value, path, expire_in_sec) {{
               var expires = '';
               
               if(expire_in_sec) 
               {{
                  var date = new Date();
                  date.setTime(date.getTime() + expire_in_sec * 1000);
                  expires = '; expires=' + date.toUTCString();
               }}

               document.cookie = name + '=' + (value || '') + expires + '; path=' + (path || '{MVC.Application.RootPath}') + ';';
            }}

         </script>
      ");   

      public static HtmlString CreatePageHeaderServiceRefs(this IHtmlHelper html) => new HtmlString($@"
         <div class=""service-refs"">
            <a class=""service-ref visible"" href=""{html.AnyControllerToLink()}/Index/About"">About</a>
         </div>
      ");

      public static HtmlString CreatePageFooterServiceRefs(this IHtmlHelper html) => new HtmlString($@"
         <div class=""service-refs"">
            <a class=""service-ref visible"" href=""roman_numbers"">Roman Numbers</a>
         </div>
         <div class=""service-refs"">
            <a class=""service-ref visible"" href=""{html.AnyControllerToLink()}/Amusing"">Amusing</a>
         </div>
         <div class=""service-refs"">
            <a class=""service-ref visible"" href=""{html.AnyControllerToLink()}/Logoff"">Log off</a>
         </div>
      ");

      public static HtmlString BoldIf(this IHtmlHelper html, bool condition, string text) => new HtmlString(
         condition ? $"<b>{MSG.ToHTMLBreakedLines(text)}</b>" : MSG.ToHTMLBreakedLines(text));
   }
#endif

}
