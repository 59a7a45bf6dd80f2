/*
 * Reads the current process's main module name, in a nullable and a throwing form.
 */
using System;
using System.Diagnostics;
using System.Security;

namespace bratalio;

public static class process
{
    [strict_result]
    public static string ModuleName
    { get
        {
            try
            {
                // Null becomes an exception so it reaches the catch below, which appends the
                // message of any failure other than EOperationFailed.
                return ModuleNameN ?? throw new EOperationFailed();
            }
            catch(Exception exception)
            {
                throw e_operation_failed.New
                      (
                        "Can not obtain process main module name.{0}",
                        exception is EOperationFailed ? "" : "\n" + exception.Message
                      );
            }
        }
    }

    public static string ModuleNameN
        => Process.GetCurrentProcess()?.MainModule?.ModuleName;
}
