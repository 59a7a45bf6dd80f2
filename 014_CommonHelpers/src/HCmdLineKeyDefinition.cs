/*
 * Exposes a switch key definition's key, required flag and argumentation; Duplicate copies it
 * through the copy constructor and can be overridden.
 */
namespace CommonHelpers
{
    public partial class HCmdLineKeyDefinition
    {
        public string SwitchKey => _switchKey;
        public bool Required => _required;
        public HCmdLineKeyArgumentation Argumentation => _argumentation;

        public virtual HCmdLineKeyDefinition Duplicate()
        {
            return new HCmdLineKeyDefinition(this);
        }
    }
}
