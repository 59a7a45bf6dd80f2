/*
 * Serves GET api/roman_numbers, with the body wrapped in DoDynamic_A. The default arguments leave
 * query_Language null, so the database language applies.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using CommonHelpers;

namespace MyFlat
{
   [
      Route("api"),
   ]
   public class ApiController: GeneralApiResponseController
   {
      public ApiController() { }

      [
         HttpGet("roman_numbers"),
      ]
      public Task<object> GetRomanNumbers_A([FromQuery] int count, [FromQuery] bool withDelay)
      {
         return DoDynamic_A(new ApiArgumentsBase { }, async()=> {
            if(withDelay)
            {
               // With withDelay=true the response is held back for three seconds.
               await Task.Delay(3000);
            }

            // For count=3 the items are "RM.1", "RM.2" and "RM.3"; count 0 gives an empty list,
            // and a negative count makes Enumerable.Range throw.
            return new
            {
               Items = Enumerable.Range(1, count) .Select(item => "RM." + item) .ToList(),
            };
         });
      }
   }

}
