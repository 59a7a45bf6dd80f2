using System;
using System.IO;
using System.Linq;

using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.ResponseCompression;
using Microsoft.AspNetCore.StaticFiles;

using Microsoft.IdentityModel.Tokens;
using Microsoft.AspNetCore.Authentication.JwtBearer;


using static CommonHelpers.HString;
using static CommonHelpers.HException;
using static CommonHelpers.HArgChecking;
using CommonHelpers;

namespace BookRegistry.Server
{
    public class Startup
    {
        private static HConsole CON => HConsole.StdConIO;

        //---------------------------------------
        public IConfiguration Configuration { get; }

        //---------------------------------------
    public Startup( IConfiguration configuration ) => Configuration = NN( configuration );

    // This method gets called by the runtime. Use this method to add services to the container.
    public void ConfigureServices( IServiceCollection services )
    {
        // ConfigureServices builds a StartupData and reads its parameters here; the static
        // properties printed at the end of this method throw until this read has run.
        StartupData startupData = new StartupData( Configuration );

        startupData.ObtainConfigParameters();

        //---
        LocaleHlp.UpdateCulture();

        //---
        services.AddControllersWithViews();
        services.AddRazorPages();

        services.AddMvc().AddNewtonsoftJson();

        //---
        services.AddResponseCompression( opts =>
        {
            // Adds binary payloads to the default compressible types, so octet-stream responses
            // are compressed as well.
            opts.MimeTypes = ResponseCompressionDefaults.MimeTypes.Concat(
                                                                        new[]{ "application/octet-stream" } );
        } );

        // The scheme name given here has to match the scheme registered by AddJwtBearer, or
        // authenticated requests will find no handler.
        services.AddAuthentication( "Bearer" ).AddJwtBearer( options =>
        {
            // Token metadata may be fetched over plain HTTP.
            options.RequireHttpsMetadata = false;

            // With zero clock skew a token is refused the moment it expires, with no grace period.
            // Issuer, audience and signing key must all match AuthOptions on the side that issues
            // the tokens.
            options.TokenValidationParameters = new TokenValidationParameters
            {
                // Specifies whether the issuer will be validated while validating the token.
                ValidateIssuer = true,

                // Sets the issuer to validate.
                ValidIssuer = AuthOptions.Issuer,

                // Specifies whether the token's audience will be validated while validating the token.
                ValidateAudience = true,

                // Sets the allowed audience to validate.
                ValidAudience = AuthOptions.Audience,

                // Gets or sets a System.Boolean to control if the lifetime will be validated during token validation.
                ValidateLifetime = true,

                // Gets or sets the clock skew to apply when validating a time.
                ClockSkew = TimeSpan.Zero,

                // Gets or sets a System.Microsoft.IdentityModel.Tokens.SecurityKey that contains the signing key used to validate the token.
                IssuerSigningKey = AuthOptions.GetSymmetricSecurityKey(),

                // Gets or sets a System.Boolean that controls if validation of the System.Microsoft.IdentityModel.Tokens.SecurityKey that signed the securityToken is called.
                ValidateIssuerSigningKey = true
            };
        } );

        //---
        PasswordMasking.Prepare();

        //---
        CON.PrintAlignedList( new[]{ "Server", "Database", "DB-language (tech.)", "Culture neutral" },
                              new[]{ StartupData.ServerName,
                                     StartupData.DatabaseName, 
                                     StartupData.DatabaseLanguage, 
                                     StartupData.UseInvariantCulture.ToString() } );
    }

    // This method gets called by the runtime. Use this method to configure the HTTP request pipeline.
    public void Configure( IApplicationBuilder app, IWebHostEnvironment env )
    {
        // Development behaviour is also turned on for the "DebugExpose" environment, with the name
        // compared case-insensitively, so that environment gets the developer exception page as
        // well.
        Program.SpecifyDevelopmentBehaviour( ProgramStart.IsDevelopmentEnvironment || 
                                             HString.Equals(ProgramStart.EnvironmentName,"DebugExpose", true)); 
        // Desktop interaction needs both development behaviour and a Debug build.
        HProgram.SpecifyInteractsWithDesktop( Program.DevelopmentBehaviour && Program.IsDebugConfiguration );
        //---
        _ = env;

        //---
        CON.PrintSplitter();
        CON.PrintDashAlignedList( new[]{ "Current dir.", 
                                         "Environment name", 
                                         "Development" },
                                  new[]{ Directory.GetCurrentDirectory(), 
                                         ProgramStart.EnvironmentName,
                                         Program.DevelopmentBehaviour.ToString() } );
        CON.PrintShallowSplitter();

        //---
        app.UseResponseCompression();

        // The branch below depends on the flag set at the top of Configure, so that call has to
        // stay first.
        if( Program.DevelopmentBehaviour )
        {
            app.UseDeveloperExceptionPage();

            app.UseWebAssemblyDebugging();
        }
        else
        {
            app.UseExceptionHandler("/Error");

            //The default HSTS value is 30 days.
            //You may want to change this for production scenarios, see https://aka.ms/aspnetcore-hsts.
            app.UseHsts();
        }
    
        // Order matters here: the Blazor framework files and static files are served before
        // routing. Authentication must come after UseRouting and before UseAuthorization and the
        // endpoints.
        app.UseHttpsRedirection();
        app.UseBlazorFrameworkFiles();
        app.UseStaticFiles();

        app.UseRouting();

        app.UseAuthentication();
        app.UseAuthorization();

        app.UseEndpoints( endpoints =>
        {
            endpoints.MapRazorPages();
            endpoints.MapControllers();
            // Any path that no page or controller matches returns the client's index.html, so the
            // client-side router can handle it.
            endpoints.MapFallbackToFile( "index.html" );
        } );
    }
    }
}
