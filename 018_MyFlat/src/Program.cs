using System;
using System.Reflection;
using Microsoft.AspNetCore;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;

using CommonHelpers;
using OSConfiguration;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.DependencyInjection;

namespace MyFlat
{
   public partial class Program
   {
      public static readonly string AppModuleBaseName = Assembly.GetEntryAssembly().GetName().Name.ToLower();
      
      public static bool DevelopmentBehaviour => IsDebugConfiguration; 
      
      [
         HAsyncStatic,
      ]
      public static string ConnectionString => startupData.ConnectionString;

      public static bool IsDebugConfiguration => 
      #if DEBUG
         true;
      #else
         false;
      #endif
      
      public static bool IsReleaseConfiguration => !IsDebugConfiguration;
      public static string ConfigurationName => IsDebugConfiguration ? "DEBUG" : "RELEASE";
   }
}
