/*
 * Builds the home page model. Each constructor creates PageModelData for the controller with no
 * error, a list of errors or a single error. When a user session is open, it also takes the
 * session's AuthorizationInfo and AccountProps. Without a session both stay null, so check
 * Data.IsUserSessionOpen before using the NN accessors. AreLoginInputErrors and InputPreserve are
 * not set here and are left for the caller to fill in after construction.
 */
using System;
using System.Collections.Generic;
using CommonHelpers;
using DebugCodes;
using Microsoft.AspNetCore.Mvc.ModelBinding;
using Microsoft.AspNetCore.Mvc.RazorPages;
using MyFlat.DB;

namespace MyFlat {

    public class HomePageModel : PageModel {
        public readonly PageModelData Data;
        public readonly AuthorizationInfo AuthorizationInfo;
        [HOptionalValue] public readonly AccountInfo_Item AccountProps;

        public Boolean AreLoginInputErrors;

        [HOptionalValue]
        public HomePageInputBase InputPreserve;

        public PageModelData DataNN => NotNullInterpreter.NN(Data);
        public AuthorizationInfo AuthorizationInfoNN => NotNullInterpreter.NN(AuthorizationInfo);
        public AccountInfo_Item AccountPropsNN => NotNullInterpreter.NN(AccountProps);
        public HomePageInputBase InputPreserveNN => NotNullInterpreter.NN(InputPreserve);

        public HomePageModel(HomeController controller) {
            Data = new PageModelData(controller);
            // This is a second App, built after the one inside PageModelData. Each App constructor
            // refreshes the last request time, and an expired session is removed by whichever App
            // sees it first.
            App app = new App(controller);
            if(app.IsUserSessionOpen) {
                SessionData sd = app.SessionData;
                // These are references to the session's own copies, and AuthorizationInfo has
                // public setters, so changing them here changes what later requests see.
                AuthorizationInfo = sd.AuthorizationInfo;
                AccountProps = sd.AccountProps;
            }
        }

        public HomePageModel(HomeController controller, List<String> errorMessages) {
            Data = new PageModelData(controller, errorMessages);
            App app = new App(controller);
            if(app.IsUserSessionOpen) {
                SessionData sd = app.SessionData;
                AuthorizationInfo = sd.AuthorizationInfo;
                AccountProps = sd.AccountProps;
            }
        }

        public HomePageModel(HomeController controller, String errorMessage) {
            Data = new PageModelData(controller, errorMessage);
            App app = new App(controller);
            if(app.IsUserSessionOpen) {
                SessionData sd = app.SessionData;
                AuthorizationInfo = sd.AuthorizationInfo;
                AccountProps = sd.AccountProps;
            }
        }

        // Static methods:

        public static HomePageModel ServerError(HomeController controller, String errorMessage) {
            return new HomePageModel(controller, MSG.ServerError(errorMessage));
        }
        public static HomePageModel ServerError(HomeController controller, Exception e) {
            return new HomePageModel(controller, MSG.ServerError(e));
        }

    }
}
