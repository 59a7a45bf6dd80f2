/*
 * Builds the view model for the amusing page. Every constructor fills Data with the session
 * snapshot and any error text from PageModelData. Only the month-list constructor sets MonthList,
 * so models built by the error constructors or by ServerError keep it null. The ServerError
 * helpers format a message or exception through MSG.ServerError and pass it to the single-message
 * constructor.
 */
using System;
using System.Collections.Generic;
using CommonHelpers;
using DebugCodes;
using Microsoft.AspNetCore.Mvc.ModelBinding;
using MyFlat.DB;

namespace MyFlat {

    /// <summary>
    /// Model of amusing web-page.
    /// </summary>
    public class AmusingPageModel {
        public readonly PageModelData Data;
        [HOptionalValue] public readonly List<Month_Item> MonthList;

        public PageModelData DataNN => NotNullInterpreter.NN(Data);
        /// <summary>
        /// MonthList stays null on models built for errors, so use this accessor only on a model
        /// created with a month list.
        /// </summary>
        public List<Month_Item> MonthListNN => NotNullInterpreter.NN(MonthList);

        public AmusingPageModel(HomeController controller, List<Month_Item> monthList) {
            Data = new PageModelData(controller);
            MonthList = monthList;
        }

        public AmusingPageModel(HomeController controller, List<String> errorMessages) {
            Data = new PageModelData(controller, errorMessages);
        }

        public AmusingPageModel(HomeController controller, String errorMessage) {
            Data = new PageModelData(controller, errorMessage);
        }

        // Static methods:

        public static AmusingPageModel ServerError(HomeController controller, String errorMessage) {
            return new AmusingPageModel(controller, MSG.ServerError(errorMessage));
        }
        public static AmusingPageModel ServerError(HomeController controller, Exception e) {
            return new AmusingPageModel(controller, MSG.ServerError(e));
        }

    }
}
