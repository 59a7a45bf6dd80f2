using System;

namespace BookRegistry.Server.DB
{
    /// <summary>
    /// Represents common SP status codes.
    /// </summary>
    static class SPCommonStatuses
    {
        /// <summary>
        /// Status code (GUID) for SP status message "Not found". 
        /// </summary>
        public static readonly Guid NotFound = new Guid("F15C011D-130B-45E1-8E10-530E1247B651");

        /// <summary>
        /// Status code (GUID) for SP status message "Nothing was specified". 
        /// </summary>
        public static readonly Guid NothingSpecified = new Guid("E70DE70E-41A4-44F5-8A61-9AB9B8F90D88");

        /// <summary>
        /// Status code (GUID) for SP status message "Incorrect input". 
        /// </summary>
        public static readonly Guid IncorrectInput = new Guid("37FA9C55-49A8-419C-A3DD-0223752C4886");

        /// <summary>
        /// Status code (GUID) for SP status message "Artificial error simulation". 
        /// </summary>
        public static readonly Guid ArtificialError = new Guid("DE5740DC-9F2E-404E-BA63-9609FB71FB8F");
    }
}
