/*
 * Holds a user's login facts (name, initials, administrator flag and registration date) and stamps
 * LoginTime with the local clock at construction. SessionData keeps a copy made by
 * AuthorizationInfo_Duplicate, and that LoginTime drives the session's one-hour limit.
 */
using System;
using CommonHelpers;
using DebugCodes;

namespace MyFlat {

    public class AuthorizationInfo {
        public String LoginName { get; set; }
        public DateTime LoginTime { get; set; }
        public String UserInitials { get; set; }
        public Boolean IsAdministrator { get; set; }
        public DateTime RegistrationDate { get; set; }

        internal AuthorizationInfo(String loginName, String userInitials, Boolean isAdministrator, DateTime registrationDate) {
            LoginName = loginName;
            LoginTime = DateTime.Now;
            UserInitials = userInitials;
            IsAdministrator = isAdministrator;
            RegistrationDate = registrationDate;
        }

        /// <summary>
        /// MemberwiseClone copies every field; they are strings, flags and dates, so the copy
        /// shares no mutable state with the original.
        /// </summary>
        public AuthorizationInfo AuthorizationInfo_Duplicate() => (AuthorizationInfo)MemberwiseClone();

    }
}
