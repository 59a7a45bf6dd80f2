using System;
using System.Diagnostics;
using System.Text;

namespace bratalio
{
    using S = str;

public static class disposable_errors
{
    ///  This library errors are not documented by "@exception".
    ///  They will be shown "stand-alone" in client code hints and can be used in "#undocumentex" sections for any client methods.

    public static ObjectDisposedException OBJECT_DISPOSED (Type objectType) =>
        new (objectType.ToString());

    /// <summary>
    /// Thrown from a finalizer by VerifySyncDisposedFromFinalizer; the stack is added only when it
    /// was captured, which happens in debug builds.
    /// </summary>
    public static InvalidOperationException NOT_DISPOSED_SYNCHRONOUSLY (Type objectType, StackTrace creationStack)
    {
        StringBuilder message = new (S.FMT("Object of type “{0}” was not disposed synchronously.", objectType));

        if ( creationStack != null )
        {
            text.AppendLine(message, "___ Object creation stack: ___");
            text.AppendLine(message, creationStack.ToText());
        }

        return new InvalidOperationException(message.ToString());
    }

    public static NotSupportedException MUST_DISPOSE_SYNCHRONOUSLY_IN_ASYNC_MODE (Type objectType) =>
        new (S.FMT("Object of type “{0}” must be disposed synchronously in async.mode.", objectType));
}
}
