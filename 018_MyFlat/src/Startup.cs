/*
 * ASP.NET Core startup type that exposes Configuration and the ConfigureServices and Configure
 * hooks the host calls to register services and build the request pipeline.
 */
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.HttpOverrides;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;

using CommonHelpers;
using System.Runtime.CompilerServices;


namespace MyFlat
{
   public class Startup
   {
      public IConfiguration Configuration { get; }

      public void ConfigureServices(IServiceCollection services)
      {
      }

      public void Configure(IApplicationBuilder app, IWebHostEnvironment env)
      {
      }
   }
}
