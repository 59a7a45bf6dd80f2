/*
 * Base for client services that call the back-end. The constructor derives ServiceBaseName from
 * the type name, and AddressOf builds "Base/Action" addresses from the calling method's name. Each
 * invocation first checks that R has a constructor taking GeneralApiResponse. While a session is
 * open it then renews the tokens under a semaphore when the access token is near expiry. Finally
 * it sends the request through ServiceInvocation.ESC_Invoke_A. The constructor lets locally made
 * responses, such as an expired session or a refresh error, be returned as R without a back-end
 * call.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

using CommonHelpers.WASM;

namespace BookRegistry.Client
{
   /// <summary>
   /// Base class of the client services, calling the back-end.
   /// </summary>
   public abstract class XServiceBase
   {
      #region Invocation

      /// <summary>
      /// CallerMemberName supplies the name of the calling method, so ESC_GetBooks_A in
      /// BooksService calls "Books/GetBooks". All overloads lead to ESC_InvokeImplementation_A, and
      /// alterActionName defaults to true.
      /// </summary>
      protected Task<ServiceInvocationResult<R>> ESC_Invoke_A<R>( object argumentsObj,
         [HRequired][CallerMemberName] string? methodName = null ) where R: GeneralApiResponse
         => ESC_InvokeAction_A<R>( HArgChecking.NN( methodName ), argumentsObj );

      protected Task<ServiceInvocationResult<R>> ESC_Invoke_A<R>( bool alterActionName, object argumentsObj,
         [HRequired][CallerMemberName] string? methodName = null ) where R: GeneralApiResponse
         => ESC_InvokeAction_A<R>( alterActionName, HArgChecking.NN( methodName ), argumentsObj );

      protected Task<ServiceInvocationResult<R>> ESC_InvokeAction_A<R>( string methodName ) where R: GeneralApiResponse
         => ESC_InvokeImplementation_A<R>( true, methodName, null );

      protected Task<ServiceInvocationResult<R>> ESC_InvokeAction_A<R>( bool alterActionName, string methodName ) where R: GeneralApiResponse
         => ESC_InvokeImplementation_A<R>( alterActionName, methodName, null );

      protected Task<ServiceInvocationResult<R>> ESC_InvokeAction_A<R>( string methodName,
         [HOptional] object? argumentsObj ) where R: GeneralApiResponse
         => ESC_InvokeImplementation_A<R>( true, methodName, argumentsObj );

      protected Task<ServiceInvocationResult<R>> ESC_InvokeAction_A<R>( bool alterActionName, string methodName,
         [HOptional] object? argumentsObj ) where R: GeneralApiResponse
         => ESC_InvokeImplementation_A<R>( alterActionName, methodName, argumentsObj );

      static UserAuthorizationService UA => Services.UserAuthorizationService;

      /// <summary>
      /// Time before expiration of the access token, when it is to be updated.
      /// </summary>
      static TimeSpan AccessTokenExpirationForestalling => new TimeSpan( 0, 1, 0 );

      /// <summary>
      /// Serializes the token check and renewal, so the shared header is changed by one call at a time.
      /// </summary>
      static readonly SemaphoreSlim TokenRefreshGate = new SemaphoreSlim( 1, 1 );

      /// <summary>
      /// Time before expiration of the refresh token, when both tokens are to be updated.
      /// </summary>
      static TimeSpan RefreshTokenExpirationForestalling => new TimeSpan( 0, 30, 0 );

      async Task<ServiceInvocationResult<R>> ESC_InvokeImplementation_A<R>( bool alterActionName, string methodName,
         [HOptional] object? argumentsObj ) where R: GeneralApiResponse
      {
         if( this is UserAuthorizationService )
            throw new InvalidOperationException
               ( "Method \"ESC_InvokeImplementation_A\" must not be called on instance of \"UserAuthorizationService\"-class." );

         Type rtype = typeof( R );
         ConstructorInfo ctorInfo;

         try
         {
            // The constructor lookup runs before any network work. A missing constructor, or a
            // failure of the lookup itself, becomes an OperationFailedException naming the type.
            ctorInfo = rtype.GetConstructor( new [] { typeof( GeneralApiResponse ) } ) ?? throw new
               OperationFailedException( "Reflection method \"Type.GetMethod\" has unexpectedly returned null." );
         }
         catch( Exception e )
         {
            throw OpFailedExceptionCreator.Create
            (
               "Can not obtain constructor from \"{0}\"-type with \"GeneralApiResponse\" type argument.\n{1}",
               rtype, HException.GetErrorMessage( e )
            );
         }

         // Without an open session no token handling happens, and the request goes out with
         // whatever Authorization header is currently set.
         if( Session.IsOpen )
         {
            // Concurrent calls wait here one at a time, so only one renewal runs. The finally
            // block releases the semaphore on every exit path, including the early returns.
            await TokenRefreshGate.WaitAsync();
            try
            {
            DateTime nowUtc = DateTime.UtcNow;

            // Example: the access token expires at 12:00:30 UTC and the time is now 11:59:45. Then
            // 11:59:45 plus one minute is 12:00:45, which is not earlier than the expiry, so the
            // token is renewed.
            if( nowUtc.Add( AccessTokenExpirationForestalling ) >= NotNullInterpreter.NN( UA.AccessToken ).ExpirationUtc )
            {
               GeneratedToken_Info refreshToken = NotNullInterpreter.NN( UA.RefreshToken );

               // A refresh token that has already expired cannot renew anything, so a localized
               // response carrying Status_SessionExpired is returned as R and the back-end is not
               // called.
               if( nowUtc >= refreshToken.ExpirationUtc )
               {
                  GeneralApiResponse expiredResponse = new GeneralApiResponse( HLocal.TEXT
                  (
                     "User session is expired.\nReopen your session manually in order to renew interaction with the back-end.",
                     "Пользовательская сессия истекла.\nПереоткройте Вашу сессию вручную, чтобы возобновить взаимодействие с бэкенд-ом."
                  ),
                  Status_SessionExpired );

                  R response = (R)ctorInfo.Invoke( new object[] { expiredResponse } );
                  return new ServiceInvocationResult<R>( response );
               }

               // Example: a refresh token expiring in 20 minutes is within the 30-minute window,
               // so both tokens are requested; one expiring in two hours leads to renewing only
               // the access token.
               bool generateBothTokens = nowUtc.Add( RefreshTokenExpirationForestalling ) >= refreshToken.ExpirationUtc;
               DebugConsole.PrintOperation( generateBothTokens ? "Updating tokens (access & refresh)" : "Updating access token" );

               try
               {
                  // The refresh call sends the refresh token as its bearer token, so it is placed
                  // in the client's default Authorization header first.
                  AssignAuthorizationHeader( refreshToken );

                  // The refresh endpoint is chosen by the administrator flag of the current user.
                  ServiceInvocationResult<RefreshTokens_Response> sir = Session.UserInfo.IsAdministrator ?
                     await UA.ESC_RefreshTokens_Admin_A( generateBothTokens ) :
                     await UA.ESC_RefreshTokens_General_A( generateBothTokens );

                  // A transport failure is passed on as the caller's result instead of being
                  // thrown.
                  if( sir.Exception != null )
                     return new ServiceInvocationResult<R>( sir.Exception );

                  // An error answer from the refresh endpoint is wrapped into R through the
                  // constructor found above, so the caller still gets its expected response type.
                  if( sir.HasError )
                  {
                     DebugConsole.PrintError( sir.ErrorMessageNN );
                     R response = (R)ctorInfo.Invoke( new object[] { sir.ResponseNN } );
                     return new ServiceInvocationResult<R>( response );
                  }
               }
               catch( Exception e )
               {
                  // On a thrown exception, the Authorization header is cleared before the
                  // exception is rethrown.
                  DebugConsole.PrintError( e );
                  ResetAuthorizationHeader();
                  throw;
               }

               DebugConsole.Print( "Update of token(s) has completed." );
            }
            }
            finally
            {
               TokenRefreshGate.Release();
            }
         }

         // Reached when no renewal was needed or when renewal succeeded; the address is built from
         // the service name and the calling method's name.
         return await ServiceInvocation.ESC_Invoke_A<R>( AddressOf( alterActionName, methodName ), argumentsObj );
      }

      #endregion // Invocation

      #region Properties

      /// <summary>
      /// HttpClient-object, available for any service.
      /// </summary>
      protected static HttpClient HTTP => Services.HttpClient;

      /// <summary>
      /// Name of service-type without the "Service" suffix.
      /// </summary>
      public string ServiceBaseName { get; protected set; }

      #endregion // Properties

      #region Construction

      /// <summary>
      /// Example: "BooksService" gives "Books". A name that does not end in "Service", or the bare
      /// name "Service", throws.
      /// </summary>
      protected XServiceBase()
      {
         string typeName = GetType().Name;
         string suffix = "Service";
         int suffixLength = suffix.Length;

         if( !typeName.EndsWith( suffix ) || !( typeName.Length > suffixLength ))
            throw HUnsuccessExceptionCreator.Create( "Incorrect service-type name: \"{0}\".", typeName );

         ServiceBaseName = typeName.Remove( typeName.Length - suffixLength );
      }

      #endregion // Construction

      #region Utilities

      protected string AddressOf( [HRequired] string methodName ) => AddressOf( true, methodName );

      /// <summary>
      /// When alterActionName is true, a trailing "_A" or "Async" is removed and then a leading
      /// "ESC_". For example, "ESC_FindAuthor_A" becomes "FindAuthor", while "ESC__A" becomes
      /// "ESC_" and then an empty name, which throws ArgumentException. When it is false, the name
      /// is used unchanged.
      /// </summary>
      protected string AddressOf( bool alterActionName, [HRequired] string methodName )
      {
         methodName = HArgChecking.NN( methodName );
         string actionName = methodName;

         if( alterActionName )
         {
            int length = methodName.Length;

            actionName = methodName.EndsWith( "_A" ) ? methodName.Remove( length - 2 ) :
               methodName.EndsWith( "Async" ) ? methodName.Remove( length - 5 ) : methodName;

            // The prefix test uses methodName, but the cut is applied to actionName; both start
            // the same way, because only the end was trimmed.
            if( methodName.StartsWith( "ESC_" ) )
               actionName = actionName.Substring( 4 );
         }

         if( HString.IsBlank( actionName ))
            throw new ArgumentException( "Empty or invalid action name for server call.", nameof( methodName ));

         // The constructor always sets ServiceBaseName, so the bare action name is used only if a
         // derived class sets it to null.
         return ServiceBaseName != null ? ServiceBaseName + "/" + actionName : actionName;
      }

      /// <summary>
      /// The overloads without a flag allow cancellation.
      /// </summary>
      protected void SetOperationText( string operationText ) => SetOperationText( true, operationText );

      protected void SetOperationText( string operationTextFmt, params object?[] parameters ) =>
         SetOperationText( true, operationTextFmt, parameters );

      protected void SetOperationTextAuto( [HRequired][CallerMemberName] string? methodName = null ) =>
         SetOperationTextAuto( true, HArgChecking.NN( methodName ));

      protected void SetOperationText( bool allowCancellation, string operationText ) =>
         ForeOperation.SetText( allowCancellation, operationText );

      protected void SetOperationText( bool allowCancellation, string operationTextFmt, params object?[] parameters ) =>
         ForeOperation.SetText( allowCancellation, operationTextFmt, parameters );

      /// <summary>
      /// The automatic operation text is the action address, for example "Books/GetBooks".
      /// </summary>
      protected void SetOperationTextAuto( bool allowCancellation, [HRequired][CallerMemberName] string? methodName = null ) =>
         ForeOperation.SetText( allowCancellation, AddressOf( HArgChecking.NN( methodName )));

      /// <summary>
      /// DefaultRequestHeaders applies to every later request sent through this HttpClient, not
      /// just the next one.
      /// </summary>
      protected void AssignAuthorizationHeader( GeneratedToken_Info token ) =>
         HTTP.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue( "bearer", token.EncodedJwt );

      protected void ResetAuthorizationHeader() => HTTP.DefaultRequestHeaders.Authorization = null;

      #endregion // Utilities

      /// <summary>
      /// Status of response, when the user session is expired.
      /// </summary>
      public static readonly Guid Status_SessionExpired = new Guid( "ED8ECB3D-4A8F-49EB-AF38-15A765DF107E" );
   }
}
