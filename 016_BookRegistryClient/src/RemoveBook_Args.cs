/*
 * Request arguments naming one record by a Guid ID, which stays Guid.Empty until the caller
 * assigns it.
 */
namespace BookRegistry.Client
{
    using System;
    using System.Text.Json;

    public class RemoveBook_Args : ApiArgumentsBase
    {   public Guid                 ID
                                    {   get; set;
                                    }
        public RemoveBook_Args()
                {
                }
    }
}
