using CommonHelpers;
using Microsoft.AspNetCore;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc;



namespace BookRegistry.Server
  {
   static partial class Program
    {
    public static readonly string AppModuleBaseName = nameof (BookRegistry.Server);

    public static bool DevelopmentBehaviour {get; private set;} = ProgramStart.IsDevelopmentEnvironment;



    [HAsyncStatic]
    public static string ConnectionString => DataAccess.CurrentDBConnectionString ?? "CONNECTION STRING NOT SET";



    public static bool IsDebugConfiguration
      {
      get
        {
        #if DEBUG
          return true;
        #else
          return false;
        #endif
        }
      }



    public static bool IsReleaseConfiguration
      {
      get
        {
        #if DEBUG
          return false;
        #else
          return true;
        #endif
        }
      }



    public static string ConfigurationName => IsDebugConfiguration ? nameof (IsDebugConfiguration) : nameof (IsReleaseConfiguration);
    }
  }
