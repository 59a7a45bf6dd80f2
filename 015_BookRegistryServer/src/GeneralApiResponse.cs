/*
 * Base API response holding a success flag, a message, a status Guid and an optional special
 * category. The ERROR factories build responses from a format string. The derived error properties
 * check that these fields agree and throw ApiResponseException when they contradict each other.
 * Status Guid.Empty means no status code; any other status counts as an error.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using CommonHelpers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using static CommonHelpers.HDebug;

namespace BookRegistry.Server
{
using static Resources.Resource_ru_RU;

public partial class GeneralApiResponse : PropertyNNBase
	{

		public const string SpecialCategory_ServerError = "server_error";

		public static readonly Guid
			Status_GeneralFailure			= Guid.Parse("4b7d866c-735d-472d-9adb-1b9d04db1d67");


		/// <summary>
		/// Getter helper for derived responses. It returns null on failure. On success a null value
		/// throws, with the type name and the calling property's name in the message.
		/// </summary>
		[HStrictResult]
		[HOptionalResult]
		protected T GetIfSuccess <T> (T value,[CallerMemberName] string propertyName=null)
			where T: class
			{
			if (!Success) return null;
			//--
			if (value is null)
				{
				throw new ApiResponseException  (msg_NoValueEntry(GetType().Name,propertyName));
				}

			return value;
			}

	//  -  -  -  -  -  -  -  -  -  -  -


		public static string ErrorMsg_GeneralFailure				=>   GeneralMessages.Msg_GeneralFailure;
		public static string UndefinedMessage_SuccessfulCompletion	=>   GeneralMessages.Msg_Undefined_SuccessfulCompletion;
		public static string UndefinedErrorMessage					=>   GeneralMessages.Msg_Undefined_ErrorMessage;

		/// <summary>
		/// A new response is built on each read, so callers never share one instance.
		/// </summary>
		public static GeneralApiResponse GENERAL_FAILURE				=> ERROR (ErrorMsg_GeneralFailure);


		public static GeneralApiResponse ERROR (string messageFmt,params object[] parameters)
			=> ERROR(Status_GeneralFailure,messageFmt,parameters);

		/// <summary>
		/// Success is true only when status is Guid.Empty, so an empty status yields a successful
		/// response carrying the message. For example, ERROR(s, "{0} missing", "Name") gives the
		/// message "Name missing".
		/// </summary>
		public static GeneralApiResponse ERROR ([HOptional] Guid status,string messageFmt,params object[] parameters)
			{
			string message = String.Format(messageFmt,parameters);
			return new GeneralApiResponse  { Success = Guid.Empty == status , 
											 Message = message ,
											  Status = status };
			}

	//  -  -  -  -  -  -  -  -  -  -  -


		[JsonIgnore]
		public bool Success						{get; protected set;}

		[JsonIgnore]
		public string Message					{get; protected set;}

		[JsonIgnore]
		[HOptionalValue]
		public Guid Status						{get; protected set;}

		[JsonIgnore]
		public string SpecialCategory			{get; protected set;}

		[JsonIgnore]
		public bool HasError
			{
			get
				{
				// Throws if a failed response, or one with a status, has a blank message, or if a
				// non-empty status comes with Success true.
				if (   ( ((Status != Guid.Empty) || !Success) && String.IsNullOrWhiteSpace(Message) )
					|| (Status != Guid.Empty && Success) )
					{
					throw new ApiResponseException  (msg_Internal_Invalid_ResultData(GetType().Name,nameof(GeneralApiResponse.HasError)));
					}

				// For example, Success false with an empty status and message "x" gives true;
				// Success true with an empty status gives false.
				return (Status != Guid.Empty) || !Success;
				}
			}

		[JsonIgnore]
		public string ErrorMessage			=> HasError ? Message : null;

		[JsonIgnore]
		public bool IsServerError			=> HasError && (SpecialCategory == SpecialCategory_ServerError);

		[JsonIgnore]
		public bool HasStatusCode				=> HasError ? Status != Guid.Empty : false;
		}
	}
