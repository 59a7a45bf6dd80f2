/*
 * Base class for API query arguments. query_Language picks the request language, and null means
 * the configured database language; Order = Int32.MinValue makes Newtonsoft serialize it first.
 */
using System;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Mvc;
using CommonHelpers;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;

namespace MyFlat
{
   public class ApiArgumentsBase: HPropertyNNBase
   {
      [
         JsonProperty(Order=Int32.MinValue)
      ]
      public string query_Language { get; set; }
   }

}
