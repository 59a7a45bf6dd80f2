/*
 * Base for request argument classes; because its JsonProperty Order is int.MinValue,
 * Newtonsoft.Json writes query_Language before every other property.
 */
namespace BookRegistry.Client
{
    using CommonHelpers.WASM;
    using Newtonsoft.Json;

    public class ApiArgumentsBase : HPropertyNNBase
    {   [JsonProperty(Order = int.MinValue)]
        public string?              query_Language
                                    {   get; set;
                                    }
    }
}
