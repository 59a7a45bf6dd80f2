/*
 * Checks a login name and password against the database and returns a UserAuthorization holding
 * either the user's info or a status with an error message. The password is masked before it goes
 * to DataAccess.TryAuthorize_A. Each database step runs inside an InAction scope, so the reusable
 * login connection is closed when the step ends.
 */
using BookRegistry.Server.DB;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Security.Claims;
using System.Threading.Tasks;



namespace BookRegistry.Server
  {
  class UserAuthorization
    {
    public ServiceUser_Info     UserInfo {get; private set;}
    public string               ErrorMessage {get; private set;}
    public Guid                 Status {get; private set;}
    public string               TechMessage {get; private set;}



    public static async Task<UserAuthorization> AuthorizeUser_A (string loginName, string password)
      {
      byte [] passwordData = PasswordMasking.MaskUserPassword (password);

      ServiceUser_Info UserInfo;
      Guid Status;

      // Any status other than StatusCode_OK yields a result whose UserInfo is null, which is how
      // callers detect a failed login.
      using (new InAction ())
        if ((Status = await DataAccess.TryAuthorize_A (loginName, passwordData, out UserInfo)) != DataAccess.StatusCode_OK)
          return await CreateInstance_UserAuth_A (Status, "Пользователь не зарегистрирован в системе");

      return await CreateInstance_UserAuth_A (UserInfo);
      }



    static async Task<UserAuthorization> CreateInstance_UserAuth_A (ServiceUser_Info userInfo)
      {
      string role;

      // A role ID with no matching name yields an error result with StatusCode_Error; a success
      // result carries only UserInfo, and the role name read here is not kept.
      using (new InAction())
        if ((role = await DataAccess.GetRoleName_A (userInfo.UserRole_ID)) is null)
          return await CreateInstance_UserAuth_A (DataAccess.StatusCode_Error, $"Invalid role specified. RoleID = {userInfo.UserRole_ID}");

      return new UserAuthorization {UserInfo = userInfo};
      }



    static async Task<UserAuthorization> CreateInstance_UserAuth_A (Guid status, string message)
      => new UserAuthorization {Status = status, ErrorMessage = message};
    }
  }
