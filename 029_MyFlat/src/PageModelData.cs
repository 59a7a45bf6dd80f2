/*
 * Snapshot of the current user's session details plus optional error messages, taken once for each
 * page model. The base constructor creates an App for the controller and copies the user name,
 * login time, session id, registration date, administrator flag and initials only when a session
 * is open; otherwise they keep their default values. The error constructors chain to the base
 * constructor and then set ErrorMessages. HasErrors reports only whether ErrorMessages is
 * non-null.
 */
using System;
using System.Collections.Generic;
using CommonHelpers;
using DebugCodes;

namespace MyFlat {

    /// <summary>
    /// Data provided by services, which are usable in most page models.
    /// </summary>
    public class PageModelData: ICloneable {
        public readonly Boolean IsUserSessionOpen;
        [HOptionalValue] public readonly String[] ErrorMessages;
        public readonly String UserName;
        public readonly DateTime LoginTime;
        public readonly Guid UserSessionId;
        public readonly DateTime RegistrationDate;
        public readonly Boolean IsAdministrator;
        public readonly String UserInitials;

        public Boolean HasErrors => ErrorMessages!=null;
        /// <summary>
        /// An empty list passed to the list constructor gives HasErrors true and ErrorCount 0.
        /// </summary>
        public Int32 ErrorCount => HasErrors ? ErrorMessagesNN.Length : 0;
        public String[] ErrorMessagesNN => NotNullInterpreter.NN(ErrorMessages);
        public String UserNameNN => NotNullInterpreter.NN(UserName);
        public String UserInitialsNN => NotNullInterpreter.NN(UserInitials);

        public PageModelData(HomeController controller) {
            HArgChecking.VerifyNotNull(controller);
            App app = new App(controller);
            if(IsUserSessionOpen = app.IsUserSessionOpen) {
                SessionData sd = app.SessionData;
                UserName = app.UserName;
                LoginTime = app.LoginTime;
                UserSessionId = app.UserSessionId;
                RegistrationDate = sd.RegistrationDate;
                IsAdministrator = sd.IsAdministrator;
                UserInitials = sd.UserInitials;
            }
        }

        /// <summary>
        /// The chained this(controller) runs first and builds the session snapshot; after that,
        /// only ErrorMessages is set.
        /// </summary>
        public PageModelData(HomeController controller, List<String> errorMessages): this(controller) {
            HArgChecking.VerifyNotNull(controller);
            HArgChecking.VerifyNotNulls(errorMessages);
            ErrorMessages = errorMessages.ToArray();
        }

        public PageModelData(HomeController controller, String errorMessage) : this(controller) {
            HArgChecking.VerifyNotNulls(controller, errorMessage);
            ErrorMessages = new String[1] { errorMessage };
        }

        private PageModelData() { }

        Object ICloneable.Clone() {
            // This is a shallow copy, so the ErrorMessages array is shared between the original
            // and the clone.
            PageModelData duplicate = (PageModelData)this.MemberwiseClone();
            return duplicate;
        }
    }
}
