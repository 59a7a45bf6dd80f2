/*
 * Layout base that shares AComponent's role names and abandonment helper, delegating the helper to
 * ForeOperation.
 */
using TELRENEX;
using BookRegistry.Client.Shared;
using Microsoft.AspNetCore.Components;

namespace BookRegistry.Client
{
   public abstract class ALayoutComponent : ULayoutComponentBase
   {
      protected const string General_Role = "General";
      protected const string Admin_Role = "Administrator";
      protected const string Authorization_Roles = "Administrator,General";


      public static bool WasAbandoned_Notify_Deactivate( SimpleSIR simpleResult ) => ForeOperation.WasAbandoned_Notify_Deactivate( simpleResult );
   }
}
