/*
 * Serves the home, about, amusing and error pages, and handles login and logout through the Index
 * POST, choosing between them by flags on HomePageInput. Login validates the account and access
 * codes, then calls the authorization, service-list and financial-term procedures in turn, each
 * wrapped in Attempt_A so an exception becomes an error view; the user session is created only
 * after all three calls return. ProvideWithViewProps copies session details into ViewData for the
 * views, and the Index POST calls it in a finally block so ViewData shows the session state after
 * login or logout. A static flag makes the first Index GET print the working directory.
 */
using System;
using System.IO;
using System.Linq;
using System.Diagnostics;
using System.Collections.Generic;
using System.Threading.Tasks;

using Microsoft.AspNetCore.Mvc;

using CommonHelpers;
using static CommonHelpers.HLocal;
using MyFlat.DB;

namespace MyFlat
{
    public class HomeController : MvcControllerBase
    {   public static volatile bool _WasStartupPrinted_ = false;

        string IncorrectRequest => TEXT("Incorrect request.",
                                        "Некорректный запрос.");
        App ProvideWithViewProps() => ProvideWithViewProps(new App(this));
        /// <summary>
        /// ViewData keys are set only while a session is open; otherwise they stay absent. The same
        /// App is returned so callers can reuse it without creating another.
        /// </summary>
        App ProvideWithViewProps(App app)
        {   HArgChecking.VerifyNotNull(app);
            if (app.IsUserSessionOpen == true)
            {   ViewData["IsUserSessionOpen"] = app.IsUserSessionOpen;
                ViewData["AccountCode"] = app.AccountCode;
                ViewData["LoginTime"] = app.LoginTime;
                ViewData["UserSessionId"] = app.UserSessionId;
                ViewData["RegistrationDate"] = app.SessionData.RegistrationDate;
                ViewData["UserInitials"] = app.SessionData.UserInitials;
            }
            return app;
        }
        public HomeController() => LocaleHlp.UpdateCulture(); //инициализация контекста запроса

        [ResponseCache( Duration = 0, NoStore = true, Location = ResponseCacheLocation.None )]
        public ActionResult Error() => Do(() =>
        {   ProvideWithViewProps();
            return View( new ErrorViewModel { RequestId = Activity.Current?.Id ?? HttpContext.TraceIdentifier });
        });

        /// <summary>
        /// Existing session data and old sessions are removed first, so a failed login leaves the
        /// user logged out.
        /// </summary>
        async Task<ActionResult> OpenUserSession_A(HomePageInput input)
        {   App app = new App(this);
            app.RemoveSessionData();
            app.RemoveOldSessions();
            
            // Copies the submitted values into the model so the form is shown again with what the
            // user typed.
            HomePageModel WithInputPreserved( HomePageModel pm )
            {   pm.InputPreserve = new HomePageInputBase(input);
                return pm;
            }
            ViewResult ErrorView(string message)
            {   CON.PrintError(message);
                return View( WithInputPreserved( new HomePageModel( this, message )) );
            }
            //------------
            List<string> errorMessages = new List<string>(capacity: 2);
            // Only trailing spaces are trimmed; a leading space is reported separately. Example:
            // "0123456789  " becomes "0123456789", while " 123456789" gets the leading-space
            // error.
            string accountCodeStr = (input.AccountCode ?? "").TrimEnd();
            if (string.IsNullOrEmpty(accountCodeStr))
                errorMessages.Add(TEXT("Account code is empty.",
                                          "Пустой идентификатор Л/С."));
            else if (accountCodeStr.StartsWith(' '))
                errorMessages.Add(TEXT("Account code must not start with space(s).",
                                          "Лицевой счёт не должен начинаться с пробела(ов)."));
            else
            {   bool isSuitableAccCode = accountCodeStr.Length == DBConstants.AccountCodeDigits;
                // The length must equal DBConstants.AccountCodeDigits and every character must be
                // a digit; the loop stops at the first failure.
                foreach (char ch in accountCodeStr)
                {   if (!isSuitableAccCode) break;
                    if (char.IsDigit(ch) == false) isSuitableAccCode = false;
                }
                if (isSuitableAccCode == false)
                    errorMessages.Add( TEXT("Account code must contain exactly 10 digits.",
                                            "Лицевой счёт должен содержать ровно 10 цифр."));
            }
            // -1 is kept when validation fails, and no later step reads it in that case.
            long accountCode = -1; //initialized
            if (errorMessages.Count == 0)
            {   if ( !(accountCodeStr.Length == DBConstants.AccountCodeDigits && long.TryParse(accountCodeStr, out accountCode)) || accountCode < 0 )
                    errorMessages.Add(TEXT("Incorrect account code. (Exactly 10 digits were expected.)",
                                              "Некоректный идентификатор Л/С. (Ожидалось ровно 10 цифр.)"));
                else if (accountCode == 0) //лицевой счёт
                    errorMessages.Add(TEXT("Positive account code (>0) was expected.",
                                              "Ожидался положительный (>0) номер Л/С."));
            }
            // The access code is neither trimmed nor format-checked; an empty value is the only
            // error, and all errors are collected and shown together.
            string accessCode = input.AccessCode ?? "";
            if (accessCode == "")
                errorMessages.Add(TEXT("User access code was not entered.",
                                          "Код доступа не введён."));
            if (errorMessages.Count > 0)
            {   CON.PrintWarning(TEXT("Login input is incorrect.",
                                      "Некорректный ввод для процедуры логин-а."));
                return View( WithInputPreserved( new HomePageModel( this, errorMessages ) { AreLoginInputErrors = true }));
            }
            // InvalidResult is a placeholder so spr has a value if the lambda throws before it
            // assigns.
            var spr = Authorization_SP.InvalidResult;
            Exception err = await Attempt_A( async () => spr = await Authorization_SP.EXEC_A(accountCode, accessCode) );
            if (err != null) return View( WithInputPreserved(HomePageModel.ServerError(this, err)) );

            // The service-unavailable status only adds a console line; the user sees
            // spr.ErrorMessage in either case.
            if (spr.Success == false)
            {   if (spr.Status == Authorization_SP.Status_ServiceNotAvailable)
                    CON.PrintExpressive( TEXT("The service is unavailable (test error):",
                                              "Сервис недоступен (тестовая ошибка):"));
                return ErrorView( spr.ErrorMessage );
            }    
            // A successful result must carry at least one row in each list, or these index lookups
            // throw.
            var auth = spr.List_1[0];
            var accountInfo = spr.List_2[0];

            AuthorizationInfo authorizationInfo = new AuthorizationInfo( accountCodeStr, accountInfo.Initials, false, auth.RegistrationDate ); 
            string message = null;
            var serviceListResult = GetServiceList_SP.InvalidResult;
            // The call returns a tuple; a non-null message is later printed as a warning in place
            // of the service count.
            err = await Attempt_A( async() => { (serviceListResult, message) = await GetServiceList_SP.EXEC_A(); } );
            if (err != null) return View( WithInputPreserved(HomePageModel.ServerError(this, err)) );
            if (serviceListResult.Success == false) return ErrorView( serviceListResult.ErrorMessage );
            var finTermResult = GetFinTermInfo_SP.InvalidResult;
            // Unlike the two earlier calls, finTermResult.Success is not checked; only an exception stops the
            // login here.
            err = await Attempt_A( async() => finTermResult = await GetFinTermInfo_SP.EXEC_A() );
            if (err != null) return View( WithInputPreserved(HomePageModel.ServerError(this, err)) );
            
            // Reached only after all three procedure calls; any earlier failure returns a view
            // with no session created.
            app.CreateUserSession( auth.AccountId, auth.AccountCode, accountInfo, authorizationInfo );
            FinTermInfo_Output fintermInfo = finTermResult.Output;
            
            CON.PrintExclamation( TEXT("Acc.code: {0}", "Код Л/С: {0}"), input.AccountCode );
            CON.PrintIntensive(accountInfo.Initials);
            CON.PrintIntensive(accountInfo.Address);
            CON.PrintExpressive( fintermInfo.Name );
            if (message != null) CON.PrintWarning(message);
            else CON.Print(TEXT("Service count: {0} (all possible)", "Число услуг: {0} (все возможные)"), serviceListResult.List.Count);
            
            return View( new HomePageModel( this ) );
        }   //--------------- //OpenUserSession_A()
        
        //----
        ActionResult CloseUserSession()
        {   App app = new App(this);
            // Read before RemoveSessionData so the log line can still name the closed session.
            string loginName = app.LoginName;
            app.RemoveSessionData();
            app.RemoveOldSessions();
            
            CON.PrintExclamation( TEXT("User session has been closed (#{0}).",
                                       "Пользовательская сессия закрыта (#{0})."), loginName);
            return View();
        }   //--------------- //CloseUserSession()
        
        //----
        public ActionResult About() => Do(() =>
        {   ProvideWithViewProps();
            return View();
        });
        //----
        public ActionResult Amusing() => Do(() =>
        {   ProvideWithViewProps();
            return View();
        });
        /// <summary>
        /// The explicit label tells this POST overload apart from the GET Amusing with the same
        /// name.
        /// </summary>
        [HttpPost]
        public Task<ActionResult> Amusing(AmusingPageInput input) => Do_A($"{nameof(Amusing)}(AmusingPageInput)", async () =>
        {   App app = ProvideWithViewProps();
            
            if (input.GetMonthList)
            {   CON.PrintOperation(TEXT("Performing months query",
                                        "Выполнение запроса месяцев"));
                // EmptyResult stands in if the query throws, and err then sends the error view.
                List<Month_Item> list = GetMonthList_Query.EmptyResult;
                Exception err = await Attempt_A( async () => list = await GetMonthList_Query.PERFORM_A());
                if (err != null) return View( AmusingPageModel.ServerError(this, err) ); //*---
                return View( new AmusingPageModel(this, list) );
            }
            CON.PrintError(TEXT("Incorrect POST-method parameter(s).",
                                 "Некорректный(е) параметр(ы) для POST-метода."));
            // Any POST without GetMonthList set is rejected with HTTP 400.
            return new BadRequestResult();
        });

        public ActionResult Index() => Do(() =>
        {   App app = ProvideWithViewProps();
            if (_WasStartupPrinted_ == false)
            {   CON.PrintIntensive( Directory.GetCurrentDirectory() );
                _WasStartupPrinted_ = true;
            }
            // The home model is built only for an open session; guests get the view with no model.
            return (app.IsUserSessionOpen == true) ? View( new HomePageModel(this) ) : View();
        });
        /// <summary>
        /// ProvideWithViewProps runs in finally, after login or logout has changed the session, so
        /// ViewData shows the new state; View() shares the controller's ViewData, so these values
        /// are still seen when the view renders later.
        /// </summary>
        [HttpPost]
        public Task<ActionResult> Index(HomePageInput input) => Do_A($"{nameof(Index)}(HomePageInput)", async () =>
        {   try
            {   //post-send
                // OpenSession is checked first, so if both flags are set the login runs and the
                // logout is skipped.
                if (input.OpenSession)
                    return await OpenUserSession_A(input);
                if (input.CloseSession)
                    return CloseUserSession();

                // Reached when neither flag is set; the page shows the generic incorrect-request
                // message.
                return View( new HomePageModel(this, IncorrectRequest) ); //*** //безвозвратная ошибка
            }
            finally
            {   ProvideWithViewProps();
            }
        });

    }   //end class
}
