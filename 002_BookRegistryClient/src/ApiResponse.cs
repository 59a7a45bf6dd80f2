/*
 * Represents the outcome of a server API call as a success flag, a message, a status GUID and a
 * special category. Json.NET reads and writes these as private "response_*" fields, while the
 * public properties wrapping them are excluded from JSON. Every constructor chain ends in the
 * three-argument constructor, which supplies a default error text when a failure has no message.
 * The static ERROR factories and GENERAL_FAILURE create failed responses. The generic subclass
 * adds an item list that can only be read through Items once the call has succeeded.
 */
using System;
using System.Collections.Generic;

using CommonHelpers.WASM;

using Newtonsoft.Json;

namespace BookRegistry.Client;

/*************************************************************************************************/
public class GeneralApiResponse : PropertyNNBase
{
  public const string SpecialCategory_ServerError = "server_error";

  /*=============================================================================================*/
  public static readonly Guid Status_GeneralFailure = new("93E0D41D-FBB8-4642-A012-EBCDB74D0FE9");

  /// <summary>
  /// These backing fields are what gets serialized. Their Order values run from int.MinValue to
  /// int.MinValue + 3, which places them ahead of the subclass's item list at int.MinValue + 4.
  /// </summary>
  [JsonProperty(PropertyName = "response_Success", Order = int.MinValue)]
  private bool? _NSuccess_;

  [JsonProperty(PropertyName = "response_Message", Order = int.MinValue + 1)]
  private string _Message_;

  [JsonProperty(PropertyName = "response_Status", Order = int.MinValue + 2)]
  [HOptionalValue]
  private Guid? _NStatus_;

  [JsonProperty(PropertyName = "response_SpecialCategory", Order = int.MinValue + 3)]
  private string _SpecialCategory_;

  /*=============================================================================================*/
  [HStrictResult, HOptionalResult]
  protected T GetIfSuccess<T>(T value, [System.Runtime.CompilerServices.CallerMemberName] string propertyName = null) where T : class => !Success ? (T)null : Get(value, propertyName);

  /// <summary>
  /// GENERAL_FAILURE uses this as its message.
  /// </summary>
  public static string ErrorMsg_GeneralFailure => HLocal.TEXT("The query has completed with failure.", "Запрос завершился неудачей.");

  public static string UndefinedMessage_SuccessfulCompletion => HLocal.TEXT("Server operation completed successfully.", "Серверная операция выполнилась успешно.");

  /// <summary>
  /// This is the fallback text in two places: the three-argument constructor uses it for failures
  /// built without a message, and GetErrorMessage uses it for a failure whose Message is null.
  /// </summary>
  public static string UndefinedErrorMessage => HLocal.TEXT("Undefined error of server operation.", "Неопределённая ошибка серверной операции.");

  /// <summary>
  /// The message and the non-empty status are both supplied, so the two-argument constructor's
  /// guard never throws here.
  /// </summary>
  public static GeneralApiResponse GENERAL_FAILURE => new GeneralApiResponse(ErrorMsg_GeneralFailure, Status_GeneralFailure); // NEVER CACHE THIS INSTANCE:
                                                                                                                               // IF SOME CODE WILL CHANGE ITS MEMBER(S) ACCIDENTALLY (MISTAKENLY), ALL GENERAL FAILURES WILL BECOME SEMANTICALLY UNBELIEVABLE.
#region ERROR()

  /***********************************************************************************************/
  public static GeneralApiResponse ERROR(string messageFmt, params object[] parameters) // PASS ONLY CURRENT LOCALIZATION TEXTS, NOT LOCALIZATION NODES!
  {
    // This builds a failed response whose Status is Guid.Empty and whose message is the formatted
    // text.
    return new GeneralApiResponse(HString.FormatAsText(messageFmt, parameters));
  }
  public static GeneralApiResponse ERROR([HOptional] Guid status, string messageFmt, params object[] parameters) // PASS ONLY CURRENT LOCALIZATION TEXTS, NOT LOCALIZATION NODES!
  {
    // If status is Guid.Empty and the formatted text is null, the two-argument constructor throws
    // ArgumentException.
    return new GeneralApiResponse(HString.FormatAsText(messageFmt, parameters), status);
  }
#endregion

  [JsonIgnore]
  public bool Success { get => Value(_NSuccess_); protected set => _NSuccess_ = value; }

  /// <summary>
  /// The setter trims the text and then applies ToWebText. The null-conditional operator keeps a
  /// null message null.
  /// </summary>
  [JsonIgnore]
  public string Message { get => _Message_; protected set => _Message_ = value?.Trim().ToWebText(); }

  [JsonIgnore, HOptionalValue]
  public Guid Status { get => Value(_NStatus_); protected set => _NStatus_ = value; }

  [JsonIgnore]
  public string SpecialCategory { get => _SpecialCategory_; protected set => _SpecialCategory_ = value; }

  /*=============================================================================================*/
  [JsonIgnore]
  public bool HasError => !Success;

  [JsonIgnore]
  public string ErrorMessage => GetErrorMessage();

  /// <summary>
  /// This reads SpecialCategory. Within this class, that value is set only by deserialization or by
  /// the copy constructor, so responses built directly through the factories are not server errors.
  /// </summary>
  [JsonIgnore]
  public bool IsServerError => HString.Equals(SpecialCategory, SpecialCategory_ServerError, true);

  /// <summary>
  /// This is false for every response built without a status, such as those made by
  /// ERROR(messageFmt) or GeneralApiResponse(bool success).
  /// </summary>
  [JsonIgnore]
  public bool HasStatusCode => Status != Guid.Empty;

  /*=============================================================================================*/
  public GeneralApiResponse() : this(true) { } // FOR DEBUG ONLY!
  internal GeneralApiResponse(string errorMessage) : this(false, errorMessage) { }
  /// <summary>
  /// The guard runs after the chained constructor has finished, so an empty GUID is rejected only
  /// once the fields are already set.
  /// </summary>
  internal GeneralApiResponse([HRequired] Guid status) : this(false, status) { if (status == Guid.Empty) throw new ArgumentException(HLocal.TEXT("Empty GUID is not allowed for error API-response without provided message.", "Пустой GUID недопустим для ошибочного отклика API без указания сообщения.")); }
  /// <summary>
  /// Either argument may be missing, but not both. ("x", Guid.Empty) passes, (null, g) with a
  /// non-empty g passes, and (null, Guid.Empty) throws.
  /// </summary>
  internal GeneralApiResponse([HRelOpt] string errorMessage, [HRelOpt] Guid status) : this(false, errorMessage, status) { if (errorMessage == null && status == Guid.Empty) throw new ArgumentException(HLocal.TEXT("Nor error message nor status-GUID were specified for error API-response.", "Ни сообщение ошибки ни статус-GUID не были заданы для ошибочного отклика API.")); }
  internal GeneralApiResponse(bool success) : this(success, null, Guid.Empty) { } // CALL THIS WITH true ONLY!
  internal GeneralApiResponse(bool success, string message) : this(success, message, Guid.Empty) { }
  internal GeneralApiResponse(bool success, [HOptional] Guid status) : this(success, null, status) { }
  /// <summary>
  /// Example: (true, null, Empty) leaves Message null, whereas (false, null, Empty) sets Message to
  /// UndefinedErrorMessage. Message goes through its trimming setter.
  /// </summary>
  internal GeneralApiResponse(bool success, string message, [HOptional] Guid status) { Success = success; Message = message ?? (success ? null : UndefinedErrorMessage); Status = status; }
  /// <summary>
  /// SpecialCategory is copied separately because the chained constructor does not take it. The
  /// message passes through the Message setter again.
  /// </summary>
  internal GeneralApiResponse(GeneralApiResponse response) : this(response.Success, response.Message, response.Status) { SpecialCategory = response.SpecialCategory; }

  /*=============================================================================================*/
  [JsonIgnore]
  internal virtual bool HasExpectedItemsLack => false;

  /// <summary>
  /// Message can still be null on a deserialized failure, so the ?? fallback is needed. A
  /// successful response always returns the fixed success text and ignores Message.
  /// </summary>
  [HNotNull]
  private string GetErrorMessage() => !Success ? Message ?? UndefinedErrorMessage : UndefinedMessage_SuccessfulCompletion;
}

/*************************************************************************************************/
public class GeneralApiResponseNI<TItem> : GeneralApiResponse
{
  /*=============================================================================================*/
  [JsonProperty(PropertyName = "response_Items", Order = int.MinValue + 4)]
  private List<TItem> _Items_;

  /*=============================================================================================*/
  [JsonIgnore]
  public bool HasItems => _Items_ != null;

  /// <summary>
  /// On a failed response, reading Items throws instead of returning null. HasItems reads the field
  /// directly and is the check that does not throw.
  /// </summary>
  [JsonIgnore]
  public List<TItem> Items { get => !Success ? throw new InvalidOperationException("\"Items\"-property is not accessible for operation, which has completed with failure (\"GeneralApiResponseNI<TItem>\").") : _Items_; protected set => _Items_ = value; }

  /// <summary>
  /// If the response failed, the Items getter throws first. If it succeeded, this throws only when
  /// no list was set or deserialized.
  /// </summary>
  [JsonIgnore, HStrictResult]
  public List<TItem> ItemsNN => Items ?? throw new InvalidOperationException("\"ItemsNN\"-property is unavailable, because request has not returned items (\"GeneralApiResponseNI<TItem>\")."); // IS USED WHEN OPERATION HAS TO RETURN SOMETHING

  /*=============================================================================================*/
  public GeneralApiResponseNI() { } // FOR DEBUG ONLY!
  internal GeneralApiResponseNI(string errorMessage) : base(errorMessage) { }
  internal GeneralApiResponseNI([HRequired] Guid status) : base(status) { }
  internal GeneralApiResponseNI([HRelOpt] string errorMessage, [HRelOpt] Guid status) : base(errorMessage, status) { }
  internal GeneralApiResponseNI(bool success) : base(success) { } // CALL THIS WITH true ONLY (BECAUSE HERE items == null)!
  internal GeneralApiResponseNI(bool success, string message) : base(success, message) { }
  internal GeneralApiResponseNI(bool success, [HOptional] Guid status) : base(success, status) { }
  internal GeneralApiResponseNI(bool success, string message, [HOptional] Guid status) : base(success, message, status) { }
  /// <summary>
  /// This wraps an existing base response, for example a failure, as a typed response. The item
  /// list stays null and SpecialCategory is carried over.
  /// </summary>
  internal GeneralApiResponseNI(GeneralApiResponse simpleResponse) : base(simpleResponse) { }
}
