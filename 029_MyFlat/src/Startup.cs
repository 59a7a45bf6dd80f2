/*
 * Configures hosting. ConfigureServices first loads the ServiceConfig values into StartupData,
 * then registers controllers with views and Newtonsoft JSON, Razor Pages, an in-memory distributed
 * cache and cookie-based session, and prints the loaded settings. Configure chooses development or
 * production error handling, then builds the pipeline in order: HTTPS redirection, static files,
 * routing, status code pages, session, and endpoints for the default controller route and Razor
 * Pages.
 */
using System;
using System.IO;
using CommonHelpers;
using DebugCodes;

using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Hosting;
using Microsoft.AspNetCore.Http;

namespace MyFlat {
    public class Startup {
        private static HConsole CON => HConsole.StdConIO;

        public IConfiguration Configuration { get; }

        public Startup(IConfiguration configuration) => Configuration = HArgChecking.NN(configuration);

        // This method gets called by the runtime. Use this method to add services to the container.
        public void ConfigureServices(IServiceCollection services) {
            // This must come before the StartupData property reads below, which throw until these
            // values are loaded.
            new StartupData(Configuration).ObtainConfigParameters();
            LocaleHlp.UpdateCulture();
            services.Configure<CookiePolicyOptions>(
                options => {
                    options.CheckConsentNeeded = context => true;
                    options.MinimumSameSitePolicy = SameSiteMode.None;
                }
            );
            services.AddControllersWithViews().AddNewtonsoftJson();
            services.AddRazorPages();
            services.AddDistributedMemoryCache();
            services.AddSession(options => {
                // HttpOnly keeps the session cookie out of reach of client-side script.
                options.Cookie.HttpOnly = true;
            });
            // TempData is stored in session state, so it depends on UseSession being in the
            // pipeline.
            services.AddMvc().AddSessionStateTempDataProvider();
            CON.PrintAlignedList(
                "Server", "Database", "DB-language", "Culture neutral",
                StartupData.ServerName, StartupData.DatabaseName, StartupData.DatabaseLanguage, StartupData.UseInvariantCulture.ToString()
            );
        }

        // This method gets called by the runtime. Use this method to configure the HTTP request pipeline.
        public void Configure(IApplicationBuilder app, IWebHostEnvironment env) {
            // The DebugExpose environment is treated like Development, for example for the
            // developer exception page.
            Program.SpecifyDevelopmentBehaviour(env.IsDevelopment()||HString.Equals(env.EnvironmentName, "DebugExpose",true));
            // Desktop interaction is switched on only when development behaviour is on and the
            // build is a debug configuration.
            HProgram.SpecifyInteractsWithDesktop(Program.DevelopmentBehaviour && Program.IsDebugConfiguration);
            CON.PrintSplitter();
            CON.PrintDashAlignedList(
                "Current dir.", "Environment name", "Development",
                Directory.GetCurrentDirectory(), env.EnvironmentName??"", Program.DevelopmentBehaviour.ToString()
            );
            CON.PrintShallowSplitter();
            if(Program.DevelopmentBehaviour) {
                app.UseDeveloperExceptionPage();
            }
            else {
                app.UseExceptionHandler("/Home/Error");
                // The default HSTS value is 30 days. You may want to change this for production scenarios, see https://aka.ms/aspnetcore-hsts.
                app.UseHsts();
            }
            app.UseHttpsRedirection();
            app.UseStaticFiles();
            app.UseRouting();
            app.UseStatusCodePages();
            // Session middleware runs after routing and before endpoints, so controllers and App
            // can read HttpContext.Session.
            app.UseSession();
            app.UseEndpoints(
                endpoints => {
                    // An empty path resolves to the Home controller's Index action, and id is
                    // optional.
                    endpoints.MapControllerRoute(
                        name: "default",
                        pattern: "{controller=Home}/{action=Index}/{id?}"
                    );
                    endpoints.MapRazorPages();
                }
            );
        }

    }
}
