/*
 * Carries an optional exit code and an arbitrary attached object as one value. The static
 * constructor runs LorvoZo_Core.Access() before first use, and ExitCode stays null unless one is
 * given.
 */
namespace LorvoZo
{
    internal class AppExitData
    {
        public int?  ExitCode       = null;
        public object AssociatedData = null;

        static AppExitData()
        {
            LorvoZo_Core.Access();
        }

        public AppExitData() {}

        public AppExitData(int exitCode)
        {
            ExitCode = exitCode;
        }

        public AppExitData(object associatedData)
        {
            AssociatedData = associatedData;
        }

        public AppExitData(int? exitCode, object associatedData)
        {
            ExitCode       = exitCode;
            AssociatedData = associatedData;
        }
    }
}
