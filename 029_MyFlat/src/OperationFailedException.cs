using System;
using CommonHelpers;

namespace MyFlat
{
    /// <summary>
    /// A failed operation with a message for the user (OpFailedExceptionCreator builds it). The message
    /// goes through ConvertAsText, so "\r\n" and "\n" both become Environment.NewLine.
    /// </summary>
    public class OperationFailedException : Exception
    {
        public OperationFailedException(string message) : base(HString.ConvertAsText(message)) { }
        public OperationFailedException(string message, Exception innerException) : base(HString.ConvertAsText(message), innerException) { }
    }
}
