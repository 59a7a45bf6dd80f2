/*
 * Login facts for an authorized user. AuthorizationInfo_Duplicate returns a new instance with all
 * five properties copied; they are strings, DateTimes and a bool, so the copy shares no mutable
 * state.
 */
using MyFlat.DB;
using CommonHelpers;

namespace MyFlat
{
   using System;

   public class AuthorizationInfo
   {
      public string LoginName{ get; set; }
      public DateTime LoginTime { get; set; }
      public String UserInitials { get; set; }
      public bool IsAdministrator { get; set; }
      public DateTime RegistrationDate { get; set; }

      public AuthorizationInfo AuthorizationInfo_Duplicate()
      {
         return new AuthorizationInfo
         {
            LoginName = LoginName,
            LoginTime = LoginTime,
            UserInitials = UserInitials,
            IsAdministrator = IsAdministrator,
            RegistrationDate = RegistrationDate
         };
      }
   }
}
