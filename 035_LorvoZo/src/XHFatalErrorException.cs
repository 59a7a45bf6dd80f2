/*
 * Message-only exception whose single constructor is internal.
 */
using System;

namespace LorvoZo
{
    public class XHFatalErrorException : Exception
    {
        internal XHFatalErrorException(string message) : base(message) {}
    }
}
