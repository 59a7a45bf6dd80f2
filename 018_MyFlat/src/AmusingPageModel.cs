/*
 * View model for the Amusing page. It holds page-level data and an optional month list. The
 * ServerError factories build an error-state model with no months; the exception form first
 * renders the exception as an HTML message through MSG.ServerError.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Collections.Generic;
using CommonHelpers;
using MyFlat.DB;

namespace MyFlat
{
   public partial class AmusingPageModel
   {
      public readonly PageModelData Data;

      /// <summary>
      /// MonthList is null in the initial GET model and in error models, so views must check it
      /// before using MonthListNN.
      /// </summary>
      [
         HOptionalValue
      ]
      public readonly List<Month_Item> MonthList;

      public PageModelData DataNN => Data.NN();
      public List<Month_Item> MonthListNN => MonthList.NN();

      public static AmusingPageModel ServerError(HomeController controller, string errorMessage) => new(
         PageModelData.CreateServerError(controller, errorMessage), null);

      public static AmusingPageModel ServerError(HomeController controller, Exception e) => ServerError(controller, MSG.ServerError(e));
   }
}
