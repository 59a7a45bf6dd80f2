/*
 * Reports whether the running code is in the process's default application domain.
 */
using System;

namespace LorvoZo
{
    public static class XHAppDomain
    {
        public static Boolean IsInDefaultAppDomain => AppDomain.CurrentDomain.IsDefaultAppDomain();

        static XHAppDomain()
        {
            LorvoZo_Core.Access();
        }
    }
}
