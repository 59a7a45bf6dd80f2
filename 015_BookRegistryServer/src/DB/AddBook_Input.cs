/*
 * Insert arguments for a book: the saved book fields plus an optional ID, which the insert
 * procedure sends as Guid.Empty when absent.
 */
using System;
using System.ComponentModel.DataAnnotations;
using CommonHelpers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using static CommonHelpers.HDebug;

namespace BookRegistry.Server.DB
{
public class AddBook_Input : BookSaving_Input
	{
		[JsonProperty(Order = 1)]
		public Guid? ID												{get; set;}

		public AddBook_Input()										{}
		}
	}
