namespace BookRegistry.Server.DB
{
    /// <summary>
    /// Represents database objects' constants.
    /// </summary>
    public static class DBConstants
    {
        /// <summary>
        /// Common textual attribute maximum length.
        /// </summary>
        public const int NormalNameCapacity = 50;
        /// <summary>
        /// Long textual attribute maximum length.
        /// </summary>
        public const int LongNameCapacity = 100;

        /// <summary>
        /// Short textual attribute maximum length.
        /// </summary>
        public const int TinyNameCapacity = 15;

        /// <summary>
        /// Maximum length for a string number field.
        /// </summary>
        public const int StringNoCapacity = 30;

        /// <summary>
        /// Maximum length for a user login name.
        /// </summary>
        public const int LoginNameCapacity = 20;

        /// <summary>
        /// User password maximum length.
        /// </summary>
        public const int UserPasswordMaxLength = 30;

        /// <summary>
        /// User password maximum length after S-algorithm encryption.
        /// </summary>
        public const int UserPasswordByteCapacity = 60;
    }
}
