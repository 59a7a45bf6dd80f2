/*
 * Extends the general API response with an optional new identifier.
 */
using System;
using Newtonsoft.Json;
using BookRegistry.Server.DB;

namespace BookRegistry.Server
{
    public class AddBook_Response : GeneralApiResponse
    {
        /// <summary>
        /// Stays null unless set, so a missing ID differs from Guid.Empty.
        /// </summary>
        public Guid? NewId = null;
    }
}
