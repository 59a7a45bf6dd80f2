/*
 * Generic response whose ItemsNN getter never returns null. It throws InvalidOperationException on
 * a failed response, and ApiResponseException when a successful one has no list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using CommonHelpers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using static CommonHelpers.HDebug;

namespace BookRegistry.Server
{
using static Resources.Resource_ru_RU;

public class GeneralApiResponseNI <TItem> : GeneralApiResponse
	{

		/// <summary>
		/// False both for a null list and for an empty one.
		/// </summary>
		[JsonIgnore]
		public bool HasItems					=> Items != null && Items.Count > 0;

		[JsonIgnore]
		public List<TItem> Items				{get; protected set;}

		[JsonIgnore]
		[HStrictResult]
		public List<TItem> ItemsNN
			{
			get {
				// Reading items from a failed response is a usage error here, not an empty result.
				if (!Success) throw new InvalidOperationException();
				//--
				if (Items is null)
					{
					throw new ApiResponseException (msg_NoValueEntry(GetType().Name,nameof(ItemsNN)));
					}

				return Items;
				}
			}

	//  -  -  -  -  -  -  -  -  -  -  -

		public static GeneralApiResponseNI<TItem> CreateServerError (string errorMessage)
			=> new GeneralApiResponseNI<TItem>  { Success = false ,
			                                      Message = errorMessage ,
												   SpecialCategory = SpecialCategory_ServerError };

	//  -  -  -  -  -  -  -  -  -  -  -
		}
	}
