namespace BookRegistry.Server
{
    /// <summary>
    /// Represents service role names container.
    /// </summary>
    static class ServiceRoleNames
    {
        /// <summary>
        /// General service user role name.
        /// </summary>
        public const string General = "General";
        /// <summary>
        /// Administrator service user role name.
        /// </summary>
        public const string Administrator = "Administrator";

        /// <summary>
        /// Represents defined service user roles making up authorization requirements.
        /// </summary>
        public const string AuthorizationRoles = Administrator + "," + General;
    }
}
