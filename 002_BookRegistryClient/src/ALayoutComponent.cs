/*
 * Base for layout components that repeats AComponent's role constants ("Administrator,General")
 * and forwards the abandoned-operation check to ForeOperation.
 */
using TELRENEX;
using TELRENEX.Fore;

namespace BookRegistry.Client
{
	public abstract class ALayoutComponent : ULayoutComponentBase
	{
        protected const string General_Role = "General";
        protected const string Admin_Role = "Administrator";
        protected const string Authorization_Roles = Admin_Role + "," + General_Role;

        public static bool WasAbandoned_Notify_Deactivate(SimpleSIR simpleResult) => ForeOperation.WasAbandoned_Notify_Deactivate(simpleResult);
        protected ALayoutComponent() {  }
    }
}
