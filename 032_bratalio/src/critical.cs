/*
 * Runs a sync or async delegate so that any exception it throws becomes a fatal error. The
 * exception goes to fatal.RaiseError with a fixed cause message, and the exception that comes back
 * is thrown instead.
 */
using System;
using System.Threading.Tasks;

namespace bratalio
{
  public static class critical
  {
    [fatal_error_on_failure]
    public static void Do( Action body )
    {
      try
      {
        body();
      }
      catch ( Exception e )
      {
        // RaiseError never returns normally; the throw only lets the compiler see that the catch
        // block ends here.
        throw RaiseError( e );
      }
    }

    [fatal_error_on_failure]
    public static R Do<R>( Func<R> bodyFN )
    {
      try
      {
        return bodyFN();
      }
      catch ( Exception e )
      {
        throw RaiseError( e );
      }
    }

    [fatal_error_on_failure]
    public static async Task Do_A( Func<Task> actionA )
    {
      try
      {
        // The await keeps a faulted task's exception inside this try; ConfigureAwait(false)
        // resumes without the captured context.
        await actionA().ConfigureAwait( false );
      }
      catch ( Exception e )
      {
        throw RaiseError( e );
      }
    }

    [fatal_error_on_failure]
    public static async Task<R> Do_A<R>( Func<Task<R>> functionA )
    {
      try
      {
        return await functionA().ConfigureAwait( false );
      }
      catch ( Exception e )
      {
        throw RaiseError( e );
      }
    }

    /// <summary>
    /// EFake is never produced: the body always throws, so the return type only lets callers write
    /// it after throw.
    /// </summary>
    public static EFake RaiseError( Exception e ) => throw fatal.RaiseError( CauseMessage, e );

    public static string CauseMessage => "Unexpected exception in critical (unbreakable) code-block has occured.";

    [fatal_error_on_failure]
    public static async ValueTask Do_A( Func<ValueTask> actionA )
    {
      try
      {
        await actionA().ConfigureAwait( false );
      }
      catch ( Exception e )
      {
        throw RaiseError( e );
      }
    }

    [fatal_error_on_failure]
    public static async ValueTask<R> Do_A<R>( Func<ValueTask<R>> functionA )
    {
      try
      {
        // The ValueTask is turned into a Task before awaiting; its failure still surfaces inside
        // the try.
        return await functionA().AsTask().ConfigureAwait( false );
      }
      catch ( Exception e )
      {
        throw RaiseError( e );
      }
    }
  }
}
