/*
 * Reports whether the shared static Properties collection holds data. no_data logs an error
 * through HTrace and returns true when the collection is null or empty, and has_data is its
 * negation.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text.Json;
using CommonHelpers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using static CommonHelpers.HDebug;

namespace BookRegistry.Server
{
public abstract partial class ApiPropertiesBase : CommonHelpers.HPropertyNNBase
	{
		/// <summary>
		/// Each read goes through no_data, so a missing or empty collection logs an error here too.
		/// </summary>
		public static bool has_data    =>   !no_data;
		public static bool no_data
			{
			get 
				{
				if (Properties is null)
					{
					HTrace.PrintError ($"void ApiPropertiesBase::no_data : The “{nameof(Properties)}” collection is null");
					return true;
					}

				if (Properties.Count < 1)
					{
					HTrace.PrintError ($"void ApiPropertiesBase::no_data : The “{nameof(Properties)}” collection is empty");
					return true;
					}

				return false;
				}
			}
		}
	}
