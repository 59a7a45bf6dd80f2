/*
 * Generic response variant that carries a list of items alongside the general success and error
 * fields.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using CommonHelpers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using static CommonHelpers.HDebug;

namespace BookRegistry.Server
{
public partial class GeneralApiResponse <TItem> : GeneralApiResponse
	{

		/// <summary>
		/// False both for a null list and for an empty one.
		/// </summary>
		[JsonIgnore]
		public bool HasItems					=> Items != null && Items.Count > 0;

		[JsonIgnore]
		public List<TItem> Items				{get; protected set;}

		/// <summary>
		/// The list is returned only when Success is true; a failed response yields null even if
		/// Items was set.
		/// </summary>
		[JsonIgnore]
		public List<TItem> ItemsOrNull				=> Success ? Items : null;


		/// <summary>
		/// Logs through HLog.ArgNull when Items is null; it does not throw by itself.
		/// </summary>
		protected void CheckItems_Arguments ()
			{
			if (Items is null)
				HLog.ArgNull(nameof(Items));
			}

	//  -  -  -  -  -  -  -  -  -  -  -

		public static GeneralApiResponse<TItem> CreateServerError (string errorMessage)
			=> new GeneralApiResponse<TItem>  { Success = false ,
			                                      Message = errorMessage ,
												   SpecialCategory = SpecialCategory_ServerError };
	//  -  -  -  -  -  -  -  -  -  -  -
		}
	}
