using System;
using System.Collections.Generic;
using CommonHelpers;
using Newtonsoft.Json;

namespace BookRegistry.Server
{
    // The constructors that the controllers call, and the JSON envelope that the client reads
    // (response_Success, response_Message, response_Status, response_SpecialCategory,
    // response_Items: the client's GeneralApiResponse and GeneralApiResponse<TItem>).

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

        /// <summary>For the object initializers (ERROR, CreateServerError) and derived responses.</summary>
        public GeneralApiResponse() { }

        /// <summary>A failure with the given message (the general failure text when null).</summary>
        public GeneralApiResponse(string errorMessage) : this(errorMessage, Guid.Empty) { }

        /// <summary>A failure with the given message and status.</summary>
        public GeneralApiResponse(string errorMessage, [HOptional] Guid status)
        {
            Success = false;
            Message = errorMessage ?? UndefinedErrorMessage;
            Status = status;
        }

        /// <summary>
        /// A server-side failure (an exception caught by the controller): the message, then the
        /// technical details on the next line.
        /// </summary>
        public GeneralApiResponse(string errorMessage, [HOptional] string details) : this(errorMessage)
        {
            if (!String.IsNullOrEmpty(details))
                Message += "\r\n" + details;

            SpecialCategory = SpecialCategory_ServerError;
        }

        /// <summary>A copy of another response's outcome.</summary>
        public GeneralApiResponse(GeneralApiResponse response)
        {
            Success = response.Success;
            Message = response.Message;
            Status = response.Status;
            SpecialCategory = response.SpecialCategory;
        }

        /// <summary>
        /// The outcome of a stored procedure: success with its message, or failure with its error
        /// message and status.
        /// </summary>
        public GeneralApiResponse(HSPCommandResult spResult)
        {
            Success = spResult.Success;
            Message = Success ? spResult.OutMessage : spResult.ErrorMessage;
            Status = Success ? Guid.Empty : spResult.Status;
        }
    }

    public partial class GeneralApiResponse<TItem>
    {
        [JsonProperty(PropertyName = "response_Items", Order = int.MinValue + 4)]
        List<TItem> Json_Items => Items;

        public GeneralApiResponse() { }

        /// <summary>A success holding one item.</summary>
        public GeneralApiResponse(TItem item)
        {
            Success = true;
            Items = new List<TItem> { item };
        }

        /// <summary>The outcome of a stored procedure, with its rows when it succeeded.</summary>
        public GeneralApiResponse(HSPResult<TItem> spResult) : base(spResult)
        {
            Items = Success && spResult.HasList ? spResult.List : null;
        }
    }
}
