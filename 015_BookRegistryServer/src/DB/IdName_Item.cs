/*
 * Base ID and name row shared by lookup items. ID and Name get the lowest JSON orders, so they are
 * written first and second. ToString returns Name, so a list of items displays their names.
 */
using System;
using System.ComponentModel.DataAnnotations;
using CommonHelpers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using static CommonHelpers.HDebug;

namespace BookRegistry.Server.DB
{
public class IdName_Item : ResultSetItemBase, IIdNameItemView
	{
		[JsonProperty(Order=Int32.MinValue)]
		public Guid ID											{get; set;}
	
		[JsonProperty(Order=Int32.MinValue+1)]
		public string Name                                      {get; set;}


		public override string ToString()                       =>   Name;

		/// <summary>
		/// Casts the ICloneable clone back to IdName_Item; subclasses add their own typed versions.
		/// </summary>
		public IdName_Item IdName_DuplicateItem ()              =>   (IdName_Item) ((ICloneable) this).Clone();

		public IdName_Item ()                                   {}
		}
	}
