/*
 * The empty Access method lets other types force this class's static constructor, which first
 * touches CommonHelpers_Core.
 */
using System.Data.SqlClient;

namespace CommonHelpers
{
    public static class CommonHelpers_Data
    {
        public static void Access()
        {
        }

        static CommonHelpers_Data()
        {
            CommonHelpers.CommonHelpers_Core.Access();
        }
    }
}
