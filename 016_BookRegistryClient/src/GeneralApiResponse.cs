/*
 * Defines the common result shape for API calls: a success flag, message, status Guid and optional
 * category, all with protected setters and marked JsonIgnore. Failure results come from a shared
 * GENERAL_FAILURE instance or from ERROR factories that format a message. Two generic subclasses
 * add an item list whose setter stores an empty list as null, so HasItems and null checks agree.
 * GeneralApiResponse<TItem> also flags a successful result with no items through
 * HasExpectedItemsLack and can reject an empty non-null list with CheckItems_Arguments.
 */
namespace BookRegistry.Client
{
    using System.Net;
    using System;
    using System.Collections.Generic;
    using CommonHelpers.WASM;
    using Newtonsoft.Json;

    public partial class GeneralApiResponse : PropertyNNBase

    {   public const string     SpecialCategory_ServerError                 = "server_error";

        /// <summary>
        /// Message of the shared GENERAL_FAILURE instance; as an expression-bodied property it
        /// yields the literal on each read.
        /// </summary>
        public static string    ErrorMsg_GeneralFailure                     => "General failure";
        public static string    UndefinedMessage_SuccessfulCompletion       => "Successful completion";
        /// <summary>
        /// Fallback text: the parameterless constructor sets it as Message, and ErrorMessage
        /// returns it when a failed response has a null Message.
        /// </summary>
        public static string    UndefinedErrorMessage                       => "Undefined error";

        /// <summary>
        /// Status given to GENERAL_FAILURE and to each result from the ERROR overload that takes no
        /// status argument.
        /// </summary>
        public static readonly Guid
                                Status_GeneralFailure
                                =   new Guid(0xe44792b9, 0xb324, 0x4569, 0xb9, 0x79, 0xd1, 0x19, 0xa7, 0x5a, 0xea, 0x1f);

        /// <summary>
        /// Returns value only when Success is true and PropertyValue.TestIfNotNull accepts it,
        /// giving back the non-null form; otherwise null, so on a failed response a getter built on
        /// this returns null even if its field is set.
        /// </summary>
        [HStrictResult][HOptionalResult]
        protected T? GetIfSuccess<T>(T? value, [System.Runtime.CompilerServices.CallerMemberName] string? propertyName = null) where T : class
            {   if(Success && PropertyValue.TestIfNotNull(value, out T valueNN))
                    return valueNN;
                return null;
            }

        /// <summary>
        /// These state properties are JsonIgnore, so Newtonsoft.Json leaves them out of serialized
        /// output, and their protected setters let only this class hierarchy change them.
        /// </summary>
        [JsonIgnore]
        public bool                 Success                 { get; protected set; }
        [JsonIgnore]
        public string               Message                 { get; protected set; }
        [JsonIgnore][HOptionalValue]
        public Guid                 Status                  { get; protected set; }
        [JsonIgnore]
        public string?              SpecialCategory         { get; protected set; }

/// <summary>
/// Created once during static initialisation; GENERAL_FAILURE returns this same object on every
/// read rather than building a new failure each time.
/// </summary>
static      GeneralApiResponse      s_GENERAL_FAILURE
                                            =   new GeneralApiResponse(false, Status_GeneralFailure, ErrorMsg_GeneralFailure);

        public static GeneralApiResponse
                            GENERAL_FAILURE
                            {   get { return s_GENERAL_FAILURE; }
                            }

        /// <summary>
        /// Formats with String.Format, so placeholders must match parameters: ERROR("Book {0} not
        /// found", 7) yields a failed result with message "Book 7 not found" and
        /// Status_GeneralFailure, while a malformed format throws FormatException.
        /// </summary>
        public static GeneralApiResponse
                            ERROR(string messageFmt, params object[] parameters)
                                {   return new GeneralApiResponse(false, Status_GeneralFailure, String.Format(messageFmt, parameters));
                                }

        /// <summary>
        /// Same as the overload above, but the caller supplies the status Guid in place of
        /// Status_GeneralFailure.
        /// </summary>
        public static GeneralApiResponse
                            ERROR([HOptional] Guid status, string messageFmt, params object[] parameters)
                                {   return new GeneralApiResponse(false, status, String.Format(messageFmt, parameters));
                                }

        [JsonIgnore]
        public bool                 HasError                => !Success;

        /// <summary>
        /// Empty string on success; on failure returns Message, or UndefinedErrorMessage when
        /// Message is null.
        /// </summary>
        [JsonIgnore]
        public string               ErrorMessage            => Success? String.Empty: Message ?? UndefinedErrorMessage;

        /// <summary>
        /// True when Status equals the Guid that GetHTTP_StatusGuid gives for HTTP 424
        /// FailedDependency, or when SpecialCategory is "server_error"; either condition alone is
        /// enough.
        /// </summary>
        [JsonIgnore]
        public bool                 IsServerError           => Status == HttpStatusCode.FailedDependency.GetHTTP_StatusGuid() || SpecialCategory == SpecialCategory_ServerError;

        [JsonIgnore]
        public bool                 HasStatusCode           => Status.HasData();

        /// <summary>
        /// The base answer is false; GeneralApiResponse&lt;TItem&gt; overrides it to report a
        /// successful result that carries no items.
        /// </summary>
        [JsonIgnore]
        internal virtual bool       HasExpectedItemsLack
                                    {   get { return false; }
                                    }

        // Constructors
        public GeneralApiResponse()
                {   //  Since this parameterless constructor is declared explicitly, 
                    //  we must initialise all the mandatory properties in this constructor
                    Message = UndefinedErrorMessage;
                }
    }


    /// <summary>
    /// Item-list variant without the HasExpectedItemsLack override, so a successful response with
    /// no items is not flagged as lacking them.
    /// </summary>
    public class   GeneralApiResponseNI<TItem> : GeneralApiResponse
    {   List<TItem>?                _Items;

        /// <summary>
        /// Reads through Items; because the setter turns empty lists into null, a non-null Items
        /// has elements unless the list is emptied after assignment.
        /// </summary>
        [JsonIgnore]
        public bool                 HasItems        => Items != null && Items.Count > 0;

        [JsonIgnore]
        public List<TItem>?         Items           { get    =>  _Items;
                                                      // Normalises an empty list to null: assigning new
                                                      // List<TItem>() leaves _Items null and HasItems
                                                      // false, while a list with one element is stored as
                                                      // the same reference.
                                                      protected set
                                                                    {   _Items =    value != null && value.Count == 0? null: value;
                                                                    }
                                                    }
        /// <summary>
        /// Never null: when Items is null a new empty list is returned on each read, so adding to
        /// that list does not change the response.
        /// </summary>
        [JsonIgnore][HStrictResult]
        public List<TItem>          ItemsNN         => Items ?? new List<TItem>();

        // Constructors
        public GeneralApiResponseNI()
                {
                }
    }


    /// <summary>
    /// Same null-for-empty list rule as GeneralApiResponseNI, plus ItemsOrNull, the
    /// HasExpectedItemsLack override and a guard against an empty stored list.
    /// </summary>
    public class   GeneralApiResponse<TItem> : GeneralApiResponse
    {   List<TItem>?                _Items;

        [JsonIgnore]
        public bool                 HasItems        => _Items != null && _Items.Count > 0;

        [JsonIgnore]
        public List<TItem>?         Items           { get    =>  _Items;
                                                      protected set
                                                                    {   _Items =    value != null && value.Count == 0? null: value;
                                                                    }
                                                    }
        /// <summary>
        /// Returns _Items only when it holds at least one element; otherwise null.
        /// </summary>
        [JsonIgnore]
        public List<TItem>?         ItemsOrNull     => HasItems? _Items: null;

        /// <summary>
        /// True only when the call succeeded and _Items is null, so a failed response never reports
        /// a lack of items.
        /// </summary>
        [JsonIgnore]
        internal override bool      HasExpectedItemsLack
                                    {   get { return Success && _Items == null; }
                                    }

        // Constructors
        public GeneralApiResponse() : base()
                {
                }

        /// <summary>
        /// Throws ArgumentException naming the runtime type when _Items holds an empty list,
        /// enforcing the same null-for-empty rule the Items setter applies.
        /// </summary>
        protected void              CheckItems_Arguments()
                {   if(   _Items != null && _Items.Count == 0)
                        throw new ArgumentException($"{this.GetType().Name}.Items argument: _Items must be NULL when it contains no items");
                }
    }
}
