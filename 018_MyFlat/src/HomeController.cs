/*
 * MVC controller for the home, About, Error and Amusing pages. GET actions build an initial page
 * model. POST actions run inside Do_A with an error-response creator that turns a failure message
 * into a ServerError page model. The Amusing POST loads months through Month_DBF_A; when
 * localization fails it retries with the database language and later with a plain procedure name.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Diagnostics;
using Microsoft.AspNetCore.Mvc;

using CommonHelpers;
using MyFlat.DB;

namespace MyFlat
{
   public class HomeController: MvcControllerBase
   {
      public static volatile bool _WasStartupPrinted_;

      public HomeController() { }

      /// <summary>
      /// Error responses are never cached, so each one shows its own request id.
      /// </summary>
      [ResponseCache(Duration = 0, Location = ResponseCacheLocation.None, NoStore = true)]
      public ActionResult Error()
      {      
         // The request id is the activity id from Trace.CorrelationManager.
         return View(new ErrorViewModel { RequestId = Trace.CorrelationManager.ActivityId.ToString() });
      }

      public ActionResult About() => View();

      public ActionResult Amusing()
      {
         return Do(ps => AmusingPageModel.ServerError(this, ps), () => 
         {
            // The GET model has no month list; months come only from the POST.
            var pageModel = new AmusingPageModel(new PageModelData(), null);

            return View(pageModel);
         }).Result;
      }

      [HttpPost]
      public async Task<ActionResult> Amusing(AmusingPageInput input)
      {
         return (await Do_A(ps => AmusingPageModel.ServerError(this, ps), async () => 
         {
            Func<Task<List<Month_Item>>> monthM_A = async() =>
            {
               // discounter counts retries after the switch to the database language. At 0, a
               // localization failure sets it to 10, switches to the database language and
               // retries; any other failure at 0 is thrown.
               var discounter = 0;
               // spr is a delegate so the procedure record can be swapped later; each attempt
               // calls it again.
               Func<string> spr = () => MonthStoredProcedureRecord();

               while(true)
               {
                  // Each attempt gets a fresh list, so rows from a failed call are not carried
                  // into the next one.
                  var list = new List<Month_Item>();

                  var xr0 = await Month_DBF_A(new Month_DBF_Input_Output
                  {
                     Output = list,
                     spr = spr(),
                  });

                  if(xr0.Succeeded)
                  {
                     return list;
                  }

                  if(discounter == 0)
                  {
                     var localizationErroneous =
                        xr0.Exception is UndefinedLocalizationException;
                  
                     if(localizationErroneous)
                     {
                        discounter = 10;
                        LocaleHlp.UseLanguage(StartupData.DatabaseLanguage);
                        continue;
                     }
                  }
                  else 
                  {
                     // Example: after discounter is set to 10, the next ten failures count it
                     // down. The tenth brings it to 0, which resets the language to null and
                     // switches to "Month".SprocName(); counting then starts again from 0.
                     discounter--;

                     if(discounter == 0)
                     {
                        LocaleHlp.UseLanguage(null);
                        spr = ()=> "Month".SprocName();
                        continue;
                     }

                     continue;
                  }

                  // Reached only by a non-localization failure while discounter is 0.
                  throw xr0.NN().ToOperationFailedException();
               }
            };

            var list = await monthM_A();
            var pageModel = new AmusingPageModel(new PageModelData(), list);

            return View(pageModel);
         })).Result;
      }

      public ActionResult Index()
      {
         return Do(ps => HomePageModel.ServerError(this, ps), () => 
         {
            // Initial home model: no login errors and no preserved input.
            var pageModel = new HomePageModel(new PageModelData(), null, null)
            {
               AreLoginInputErrors = false,
               InputPreserve = null,
            };

            return View(pageModel);
         }).Result;
      }

      [HttpPost]
      public async Task<ActionResult> Index(HomePageInput input)
      {
         return (await Do_A (ps => HomePageModel.ServerError(this, ps), async () =>   
         {
            await Task.CompletedTask;
            return null;
         })).Result;
      }
   }
}
