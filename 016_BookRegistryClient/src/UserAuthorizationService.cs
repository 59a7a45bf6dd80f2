/*
 * Keeps the access and refresh tokens for the client and obtains them from the authorization
 * service. Logging in stores both tokens only on a successful status. Refreshing clears the stored
 * tokens, sends the previous values to the server and stores whichever new tokens come back. Other
 * services read AccessToken to authorize their requests and call the general refresh when it has
 * expired.
 */
using CommonHelpers.WASM;
using System;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Linq.Expressions;

namespace BookRegistry.Client
{
    internal class UserAuthorizationService: XServiceBase
    {
        public UserAuthorizationService() => ServiceBaseName = nameof(UserAuthorizationService);
        public GeneratedToken_Info? AccessToken { get; private set; } = null;
        public GeneratedToken_Info? RefreshToken { get; private set; } = null;
        public void ResetTokens()
        {
            AccessToken = null;
            RefreshToken = null;
        }
        public async Task<ServiceInvocationResult<AuthorizeUser_Response>> ESC_AuthorizeUser_A(string loginName, string password)
        {
            var request = new AuthorizeUser_Request()
            {
                LoginName = loginName,
                Password = password,
            };
            var response = await ESC_Invoke_A<AuthorizeUser_Response>(argumentsObj: new AuthorizeUser_Input(request));
            // Without a response, or with a non-success status, the stored tokens keep their
            // previous values.
            if (!response.HasResponse)
                return response;
            var responseNN = response.ResponseNN;
            if (responseNN.Status != GeneralApiResponse.Status_Success)
                return response;
            // A successful response is expected to contain both tokens.
            AccessToken = responseNN.AccessToken!.NN();
            RefreshToken = responseNN.RefreshToken!.NN();
            return response;
        }
        /// <summary>
        /// Both public wrappers reach the same code, but the caller-member name passed through
        /// gives them distinct URIs, for example
        /// UserAuthorizationService/ESC_RefreshTokens_General_A and
        /// UserAuthorizationService/ESC_RefreshTokens_Admin_A.
        /// </summary>
        public Task<ServiceInvocationResult<RefreshTokens_Response>> ESC_RefreshTokens_General_A(bool generateBothTokens) => ESC_RefreshTokens_A(generateBothTokens);
        public Task<ServiceInvocationResult<RefreshTokens_Response>> ESC_RefreshTokens_Admin_A(bool generateBothTokens) => ESC_RefreshTokens_A(generateBothTokens);
        private async Task<ServiceInvocationResult<RefreshTokens_Response>> ESC_RefreshTokens_A(bool generateBothTokens, [HRequired][CallerMemberName] string methodName = null!)
        {
            // Tokens are cleared before the request; the request sends the values cached before
            // clearing.
            var cachedAccessToken = AccessToken;
            var cachedRefreshToken = RefreshToken;
            AccessToken = null;
            // With generateBothTokens false the refresh token is cleared too, and it stays null if
            // the server returns no NewRefreshToken; with true, the old refresh token is kept
            // unless it is replaced.
            if (!generateBothTokens)
                RefreshToken = null;
            ServiceInvocationResult<RefreshTokens_Response>? result = await exec();
            if (result.HasResponse && result.ResponseNN.Status == GeneralApiResponse.Status_ExpiredAccessToken) {
                ServiceInvocationResult<AuthorizeUser_Response> authorizationResult = await ESC_AuthorizeUser_A("", "");
            }
            return result;

            async Task<ServiceInvocationResult<RefreshTokens_Response>> exec()
            {
                var request = new RefreshTokens_Request()
                {
                    CachedAccessToken = cachedAccessToken,
                    CachedRefreshToken = cachedRefreshToken,
                    GenerateBothTokens = generateBothTokens,
                };
                // methodName is forwarded explicitly so the URI names the public wrapper, not this
                // private method.
                var result2 = await ESC_Invoke_A<RefreshTokens_Response>(argumentsObj: new RefreshTokens_Input(request), methodName: methodName);
                if (result2.HasResponse) {
                    var responseNN = result2.ResponseNN;
                    if (responseNN.Status == GeneralApiResponse.Status_Success) {
                        // A successful response that omits a token leaves that token as set above,
                        // which is always null for the access token.
                        if (responseNN.NewAccessToken is not null)
                            AccessToken = responseNN.NewAccessToken;
                        if (responseNN.NewRefreshToken is not null)
                            RefreshToken = responseNN.NewRefreshToken;
                    }
                }
                return result2;
            }
        }
    }
}
