/*
 * Razor page model for the home page. It carries page data, the user's authorization and account
 * info, and login form state. The NN accessors assert that a value is present for views, and
 * ServerError builds a model that holds only error page data.
 */
using System;

using Microsoft.AspNetCore.Mvc.RazorPages;

using CommonHelpers;
using MyFlat.DB;

namespace MyFlat
{
   /// <summary>
   /// A tristate model: has data, has server error and empty - initial.
   /// </summary>
   public partial class HomePageModel: PageModel
   {
      public readonly PageModelData Data;

      public readonly AuthorizationInfo AuthorizationInfo;

      [
         HOptionalValue
      ]
      public readonly AccountInfo_Item AccountProps;

      /// <summary>
      /// The controller sets this; the initial GET sets it to false.
      /// </summary>
      public bool AreLoginInputErrors;

      [
         HOptionalValue
         ]
         public HomePageInputBase InputPreserve;

      #region Definite accessors

      public PageModelData DataNN => Data.NN();
      public AuthorizationInfo AuthorizationInfoNN => AuthorizationInfo.NN();
      public AccountInfo_Item AccountPropsNN => AccountProps.NN();
      public HomePageInputBase InputPreserveNN => InputPreserve.NN();

      #endregion

      public static HomePageModel ServerError(HomeController controller, string errorMessage) => new(
         PageModelData.CreateServerError(controller, errorMessage), null, null);

      public static HomePageModel ServerError(HomeController controller, Exception e) => ServerError(controller, MSG.ServerError(e));
   }
}
