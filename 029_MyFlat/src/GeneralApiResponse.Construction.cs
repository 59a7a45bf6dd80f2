using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace MyFlat
{
    // The members of GeneralApiResponse (018 ErrorResponse.cs) that the controllers call, and its JSON
    // form: the outcome as response_Success, response_Message, response_Status,
    // response_SpecialCategory and the items as response_Items (the envelope of the other API
    // responses of this tree; the requests' own arguments are named query_…).

    public partial class GeneralApiResponse
    {
        [JsonProperty(PropertyName = "response_Success", Order = int.MinValue)]
        bool Json_Success => Success;

        [JsonProperty(PropertyName = "response_Message", Order = int.MinValue + 1)]
        string Json_Message => Message;

        [JsonProperty(PropertyName = "response_Status", Order = int.MinValue + 2)]
        Guid Json_Status => Status;

        [JsonProperty(PropertyName = "response_SpecialCategory", Order = int.MinValue + 3)]
        string Json_SpecialCategory => SpecialCategory;

        /// <summary>
        /// A server-side failure with the given message (GeneralApiResponseController's error
        /// response for the actions without items).
        /// </summary>
        public static GeneralApiResponse CreateServerError(string errorMessage) => new GeneralApiResponse
        {
            SpecialCategory = SpecialCategory_ServerError,
            Success = false,
            Message = errorMessage,
            Status = Status_GeneralFailure,
        };
    }

    public partial class GeneralApiResponse<TItem>
    {
        [JsonProperty(PropertyName = "response_Items", Order = int.MinValue + 4)]
        List<TItem> Json_Items => Items;

        /// <summary>For the object initializer of CreateServerError.</summary>
        public GeneralApiResponse() { }

        /// <summary>A success holding the given items.</summary>
        public GeneralApiResponse(List<TItem> items)
        {
            Success = true;
            Items = items;
        }
    }
}
