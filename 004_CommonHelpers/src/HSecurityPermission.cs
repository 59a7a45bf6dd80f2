using System;
using System.Security;
using System.Security.Permissions;

namespace CommonHelpers
{
  public static class HSecurityPermission
  {
    /// <summary>
    /// Checks whether unrestricted permission is granted.
    /// </summary>
    /// <returns>
    /// <c>true</c> if permission is granted; otherwise <c>false</c>.
    /// </returns>
    public static Boolean CheckUnrestricted()
    {
      try {
        // Only SecurityException counts as not granted; any other exception propagates.
        DemandUnrestricted();
      }
      catch(SecurityException) {
        return false;
      }

      return true;
    }

    public static void DemandUnrestricted()
    {
      SecurityPermission permission = new SecurityPermission( PermissionState.Unrestricted );
      // Demand checks every caller on the stack, so a single caller without the permission makes
      // it fail.
      permission.Demand();
    }

    /// <summary>
    /// Creates a permission set that is suitable for executing untrusted assemblies.
    /// </summary>
    /// <remarks>
    /// Creates an execution-only security permission set.
    /// The permission set can be used to create sandboxed applications
    /// that allow only for 'safe' execution.
    /// </remarks>
    /// <returns>
    /// Required permission set.
    /// </returns>
    public static PermissionSet CreateExecutionPermissionSet()
    {
      PermissionSet permissionSet = new PermissionSet( PermissionState.None );

      // Starting from None and adding only Execution lets code run but grants nothing else, such
      // as file or registry access.
      permissionSet.AddPermission( new SecurityPermission( SecurityPermissionFlag.Execution ) );

      return permissionSet;
    }

    static HSecurityPermission()
    {
      CommonHelpers_Core.Access();
    }
  }
}
