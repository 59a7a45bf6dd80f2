using CommonHelpers;

namespace BookRegistry.Server
{
    static partial class Program
    {
        /// <summary>
        /// The query layer (CommonHelpers.3) opens its connections with this program's connection
        /// string.
        /// </summary>
        static Program() => HQueryExecContextBase.ConnectionStringAccessor = () => ConnectionString;

        /// <summary>
        /// Sets DevelopmentBehaviour (Startup.Configure: development or "DebugExpose" environment).
        /// </summary>
        public static void SpecifyDevelopmentBehaviour(bool value) => DevelopmentBehaviour = value;
    }
}
