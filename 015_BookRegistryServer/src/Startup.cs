/*
 * Holds a Configuration property and the two ASP.NET Core startup hooks; neither hook, as written,
 * registers services or adds middleware.
 */
using CommonHelpers;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;



namespace BookRegistry.Server
  {
  public class Startup
    {
    public IConfiguration Configuration {get;}
    public void ConfigureServices (IServiceCollection services) {}
    public void Configure (IApplicationBuilder app, IWebHostEnvironment env) {}
    }
  }
