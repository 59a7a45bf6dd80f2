/*
 * Static holder of the login state. Open stores the user info, role name and login time, and Close
 * clears all three and then calls UA.ResetTokens. IsOpen depends only on the user info field. The
 * Session getters throw InvalidOperationException while no session is open, and SessionN returns
 * null instead.
 */
using System;
using System.Security.Claims;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;

using CommonHelpers.WASM;

using TELRENEX;

using BookRegistry.Client.DB;

namespace BookRegistry.Client
{
   /// <summary>
   /// To control the user interaction context (between the page markups and back-end).
   /// </summary>
   public static class Session
   {
      // Only under explicit control of authentication page:
      static ServiceUser_Info? _UserInfo_;
      /// <summary>
      /// Set and cleared together with _UserInfo_ by Open and Close.
      /// </summary>
      static string? _RoleName_;
      static DateTime? _LoginTime_;

      static UserAuthorizationService UA => Services.UserAuthorizationService;

      public static bool IsOpen => _UserInfo_ != null;

      /// <summary>
      /// Because IsOpen is checked first, this is false rather than throwing when no session is
      /// open.
      /// </summary>
      public static bool IsInAdminMode => IsOpen && UserInfo.IsAdministrator;

      public static ServiceUser_Info UserInfo => _UserInfo_ ?? throw SessionNotOpenError;

      public static string UserName => UserInfo.LoginName;

      public static string RoleName => _RoleName_ ?? throw SessionNotOpenError;

      public static DateTime LoginTime => _LoginTime_ ?? throw SessionNotOpenError;

      public static void VerifyIsOpen()
      {
         if( !IsOpen )
            throw SessionNotOpenError;
      }

      public static void Open( ServiceUser_Info userInfo, string roleName, DateTime loginTime )
      {
         _UserInfo_ = userInfo;
         _RoleName_ = roleName;
         _LoginTime_ = loginTime;

         // The message is printed after all fields are set, because UserName reads UserInfo, which
         // would throw before then.
         DebugConsole.Print( "Session for \"{0}\" ({1}) has been opened at {2} (loc.).",  UserName, roleName, loginTime );
      }

      public static void Close()
      {
         _UserInfo_ = null;
         _RoleName_ = null;
         _LoginTime_ = null;

         UA.ResetTokens();
         DebugConsole.Print( "Session has been closed." );
      }

      /// <summary>
      /// Each read creates a new exception instance.
      /// </summary>
      public static InvalidOperationException SessionNotOpenError => new InvalidOperationException
         ( "User session is not open." );
   }

   /// <summary>
   /// <inheritdoc cref="Session" path="/summary"/>
   /// N: Null-conditional
   /// </summary>
   public static class SessionN
   {
      /// <summary>
      /// IsOpen is tested first, so the throwing Session getter is only reached while a session is
      /// open.
      /// </summary>
      public static ServiceUser_Info? UserInfo => IsOpen ? Session.UserInfo : null;

      public static string? UserName => IsOpen ? Session.UserName : null;

      public static string? RoleName => IsOpen ? Session.RoleName : null;

      public static DateTime? LoginTime => IsOpen ? Session.LoginTime : null;

      private static bool IsOpen => Session.IsOpen;
   }
}
