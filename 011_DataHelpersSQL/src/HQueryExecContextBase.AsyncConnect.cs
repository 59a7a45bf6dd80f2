/*
 * The asynchronous counterparts of the connect helpers open the current context's connection with
 * OpenAsync instead of Open. They share the same state as the synchronous path: the ownership
 * flag, the open-attempt flag and the stored open exception. A context may therefore be
 * half-served by either variant, and each checks the same flags.
 */
using System;
using System.Data.Common;
using System.Data.SqlClient;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using DataHelpers.SQL;
using bratalio;


namespace DataHelpers.SQL
{
  // ■ HQueryExecContextBase
  public abstract partial class HQueryExecContextBase: DisposableSyncImpl<HQueryExecContextBase>
  {
    [async_local] public static async Task Connect_A()
    {
      await Current.DoConnect_A().ConfigureAwait(false);
    }
    
    async Task DoConnect_A()
    {
      // Explicit connecting is allowed only once per context. The tolerant re-entry path is
      // DoEnsureConnected_A.
      if(_connectionOpenAttempt) throw ConnectionError_RepeatedAttempt;
      
      await DoEnsureConnected_A().ConfigureAwait(false);
    }


    [async_local] public static async Task EnsureConnected_A()
    {
      await Current.DoEnsureConnected_A().ConfigureAwait(false);
    }
    
    async Task DoEnsureConnected_A()
    {
      // A borrowed outer connection is never opened or checked here. Its owner is responsible for
      // its state.
      if(!_hasConnectionOwnership) return;
      
      if(_connectionOpenAttempt)
      {
        // Once an open has failed, every later call rethrows that same exception rather than
        // trying the open again.
        if(_connectionException != null) throw _connectionException;
        EnsureConnected_UnexpectedConnectionState(ConnectionNN);
        return;
      }
      
      // The flag is set before awaiting, so a failure is still recorded as an attempt.
      _connectionOpenAttempt = true;
      
      try
      {
        await ConnectionNN.OpenAsync().ConfigureAwait(false); // can be slow
      }
      catch(Exception connException)
      {
        _connectionException = connException;
        throw;
      }
    }
    
    
    [async_local] public static async Task<SqlConnection> GetOpenConnection_A()
      => await Current.DoGetOpenConnection_A().ConfigureAwait(false);

    async Task<SqlConnection> DoGetOpenConnection_A()
    {
      await EnsureConnected_A().ConfigureAwait(false);

      return ConnectionNN!;
    }
  }
  // ■ end of HQueryExecContextBase
}
