using Newtonsoft.Json;

namespace BookRegistry.Server.DB
{
    public partial class ServiceUser_Info
    {
        /// <summary>
        /// The user's password as stored: masked with the configured mask (PasswordMasking). Read by
        /// UserAuthorization; never sent to the client.
        /// </summary>
        [JsonIgnore]
        public byte[] PasswordData { get; set; }
    }
}
