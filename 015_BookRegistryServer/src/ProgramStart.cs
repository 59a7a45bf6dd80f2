/*
 * Reads ASPNETCORE_ENVIRONMENT on every access; the development check ignores case and is false
 * when the variable is unset.
 */
using System;



namespace BookRegistry.Server
  {
  static class ProgramStart
    {
    public static bool IsDevelopmentEnvironment => string.Equals (EnvironmentName, "Development", StringComparison.OrdinalIgnoreCase);
    public static string EnvironmentName => Environment.GetEnvironmentVariable ("ASPNETCORE_ENVIRONMENT");
    }
  }
