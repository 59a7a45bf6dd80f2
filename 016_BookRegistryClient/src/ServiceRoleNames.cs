/*
 * Role name constants; AuthorizationRoles is the comma-joined string "Administrator,General".
 */
namespace BookRegistry.Client{

    internal static class ServiceRoleNames{
        public const string General = "General";
        public const string Administrator = "Administrator";

        public const string AuthorizationRoles = Administrator + "," + General;
    }

}
