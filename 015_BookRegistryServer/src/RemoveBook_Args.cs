/*
 * Arguments for removing a book, identified by its Guid ID, plus the shared language property.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using CommonHelpers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using static CommonHelpers.HDebug;

namespace BookRegistry.Server
{
using static ApiErrorResponseFactory;

public class RemoveBook_Args : ApiArgumentsBase
	{

		public Guid ID                       {get; set;}

		public RemoveBook_Args()             {}
		}
	}
