/*
 * Converts between bool and the integers 1 and 0, and writes bools as the flag strings "1" and
 * "0"; a null nullable bool gives an empty string.
 */
using System.Security;

namespace bratalio;

public static class boolean
{
    public static int ToInt(bool value)
    {
        return value ? 1 : 0;
    }

    public static bool FromInt(int value, bool throwOnIncorrect = true)
    {
        switch(value)
        {
            case 0:
                return false;

            case 1:
                return true;
        }

        if (throwOnIncorrect)
            throw e_argument_outofrange.NewWith
                  (
                    nameof(value),
                    "Incorrect integer value to represent it as boolean. The only admissible values are 1 or 0."
                  );

        // Reached only when throwOnIncorrect is false, so any other integer, such as 5 or -1,
        // reads as true.
        return true;
    }

    public static string OneZeroFlag(bool value)
    {
        return value ? "1" : "0";
    }

    public static string OneZeroFlagOrEmpty(bool? value)
    {
        return value.HasValue ? OneZeroFlag(value.Value) : "";
    }
}
