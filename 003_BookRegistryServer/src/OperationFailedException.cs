/*
 * Defines OperationFailedException, whose messages pass through HString.ConvertAsText. Helpers
 * build it from a format string or from another exception, or run an action and rethrow whatever
 * it raises as this type.
 */
using System;

using CommonHelpers;


namespace BookRegistry.Server
{
public class OperationFailedException : Exception
{
    public OperationFailedException () : base() { }
    public OperationFailedException ( string message ) : base( HString.ConvertAsText(message) ) { }
    public OperationFailedException ( string message, Exception innerException ) : base( HString.ConvertAsText(message), innerException ) { }
}


public static class OpFailedExceptionCreator
{
    public static OperationFailedException  Create ( string messageFmt, params object[] parameters ) =>
                                                                new OperationFailedException( string.Format(messageFmt, parameters) );
    public static OperationFailedException  Create ( Exception error ) =>
                                                                new OperationFailedException( HException.GetErrorMessage(error) );

    public static void  Do ( Action action )
    {
        try
        {
            action();
        }
        catch ( Exception error )
        {
            // The caught exception is not kept as the inner exception. Only its message, from
            // HException.GetErrorMessage, is carried over.
            throw  Create(error);
        }
    }
}

}
