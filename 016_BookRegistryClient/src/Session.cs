/*
 * Holds the signed-in user's session as static state for the whole client. Open records the user,
 * login name, role and login time after checking its arguments, and Close resets every field.
 * SessionN offers the same values but reports LoginTime as null while no session is open.
 */
using CommonHelpers.WASM;
using System;
using BookRegistry.Client.DB;

namespace BookRegistry.Client
{
    public static class Session
    {
        public static bool IsOpen { get; private set; }
        public static bool IsInAdminMode { get; private set; }
        public static BookRegistry.Client.DB.ServiceUser_Info? UserInfo { get; private set; }
        public static string? UserName { get; private set; }
        public static string? RoleName { get; private set; }
        public static DateTime LoginTime { get; private set; }
        public static void VerifyIsOpen()
        {
            if (!IsOpen)
                throw SessionNotOpenError;
        }
        /// <summary>
        /// Rejects a null user or a blank role before changing any field, so a failed call leaves
        /// the previous state intact; admin mode is always off after opening.
        /// </summary>
        public static void Open(ServiceUser_Info userInfo, string roleName, DateTime loginTime)
        {
            _ = userInfo.ArgNN()[nameof(userInfo)];
            _ = roleName.ArgNotEmptyTrimmed()[nameof(roleName)];

            IsOpen = true;
            IsInAdminMode = /* user */ false;
            UserInfo = userInfo;
            UserName = userInfo.LoginName;
            RoleName = roleName;
            LoginTime = loginTime;
        }
        public static void Close()
        {
            IsOpen = false;
            IsInAdminMode = false;
            UserInfo = null;
            UserName = null;
            RoleName = null;
            LoginTime = default;
        }
        public static InvalidOperationException SessionNotOpenError
            => new InvalidOperationException(ErrorMessages.UIOperationStateError_SessionNotOpen);
    }

    public static class SessionN
    {
        public static ServiceUser_Info? UserInfo => Session.UserInfo;
        public static string? UserName => Session.UserName;

        public static string? RoleName => Session.RoleName;
        public static DateTime? LoginTime => Session.IsOpen ? Session.LoginTime : (DateTime?)null;
    }
}
