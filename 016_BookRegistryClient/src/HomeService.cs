/*
 * Client-side calls to the book service: select books, get selection collections, add, update and
 * remove. Each public method follows the same sequence. It takes the access token held by
 * UserAuthorizationService and sends the request through exec. If the server answers that the
 * access token has expired, it asks UserAuthorizationService for a new access token only and, when
 * that succeeds, sends the request once more. The returned result is the retry's when one ran,
 * otherwise the first response or invocation error.
 */
using CommonHelpers.WASM;
using Microsoft.AspNetCore.Components;
using System;
using System.Net.Http;
using System.Threading.Tasks;
using System.Linq.Expressions;
using System.Security.Cryptography;

namespace BookRegistry.Client
{
    internal class HomeService: XServiceBase
    {
        /// <summary>
        /// The base name becomes the first path segment of every request URI, for example
        /// HomeService/ESC_AddBook_A.
        /// </summary>
        public HomeService() => ServiceBaseName = nameof(HomeService);
        public async Task<ServiceInvocationResult<SelectBooks_Response>> ESC_SelectBooks_A(BookRegistry.Client.DB.SelectBooks_Input args)
        {
            // Stored in a local that exec captures, so reassigning it after a refresh makes the
            // retry send the new token.
            GeneratedToken_Info? accessToken = Services.UserAuthorizationService.AccessToken;
            ServiceInvocationResult<SelectBooks_Response>? result = await exec();
            // Only this method also retries on Status_AccessTokenRefreshRequired; the other four
            // retry only on an expired token.
            if (result.HasResponse && (result.ResponseNN.Status == GeneralApiResponse.Status_ExpiredAccessToken || result.ResponseNN.Status == GeneralApiResponse.Status_AccessTokenRefreshRequired)) {
                // generateBothTokens false asks for a new access token only. The refresh first
                // clears both stored tokens, so after a failed refresh both stay null and the
                // original expired-token result is returned.
                ServiceInvocationResult<RefreshTokens_Response> result2 = await Services.UserAuthorizationService.ESC_RefreshTokens_General_A(generateBothTokens: false);
                if (result2.HasResponse && result2.ResponseNN.Status == GeneralApiResponse.Status_Success)
                {
                    accessToken = Services.UserAuthorizationService.AccessToken;
                    // At most one retry is made; a second expired-token answer is returned as it
                    // is.
                    result = await exec();
                }
            }
            return result;

            // Builds a new request on each run from the current accessToken and the caller's
            // filtering rule.
            async Task<ServiceInvocationResult<SelectBooks_Response>> exec()
            {
                var request = new BookRegistry.Client.DB.SelectBooks_Request()
                {
                    AccessToken = accessToken!.NN("Access token not found."),
                    FilteringRule = args.FilteringRule,
                };
                // Because this is called from a local function, the caller-member name resolves to
                // the enclosing method, so the URI ends in ESC_SelectBooks_A.
                return await ESC_Invoke_A<SelectBooks_Response>(argumentsObj: new SelectBooks_Input(request));
            }
        }
        public async Task<ServiceInvocationResult<GetBookSelectionCollections_Response>> ESC_GetBookSelectionCollections_A()
        {
            GeneratedToken_Info? accessToken = Services.UserAuthorizationService.AccessToken;
            ServiceInvocationResult<GetBookSelectionCollections_Response>? result = await exec();
            // Unlike the select call, a refresh-required status is returned to the caller without
            // a refresh attempt.
            if (result.HasResponse && result.ResponseNN.Status == GeneralApiResponse.Status_ExpiredAccessToken) {
                ServiceInvocationResult<RefreshTokens_Response> result2 = await Services.UserAuthorizationService.ESC_RefreshTokens_General_A(generateBothTokens: false);
                if (result2.HasResponse && result2.ResponseNN.Status == GeneralApiResponse.Status_Success)
                {
                    accessToken = Services.UserAuthorizationService.AccessToken;
                    result = await exec();
                }
            }
            return result;

            async Task<ServiceInvocationResult<GetBookSelectionCollections_Response>> exec()
            {
                var request = new BookRegistry.Client.DB.GetBookSelectionCollections_Request()
                {
                    AccessToken = accessToken!.NN("Access token not found."),
                };
                return await ESC_Invoke_A<GetBookSelectionCollections_Response>(argumentsObj: new GetBookSelectionCollections_Input(request));
            }
        }
        public async Task<ServiceInvocationResult<AddBook_Response>> ESC_AddBook_A(BookRegistry.Client.DB.AddBook_Input args)
        {
            GeneratedToken_Info? accessToken = Services.UserAuthorizationService.AccessToken;
            ServiceInvocationResult<AddBook_Response>? result = await exec();
            if (result.HasResponse && result.ResponseNN.Status == GeneralApiResponse.Status_ExpiredAccessToken) {
                ServiceInvocationResult<RefreshTokens_Response> result2 = await Services.UserAuthorizationService.ESC_RefreshTokens_General_A(generateBothTokens: false);
                if (result2.HasResponse && result2.ResponseNN.Status == GeneralApiResponse.Status_Success)
                {
                    accessToken = Services.UserAuthorizationService.AccessToken;
                    result = await exec();
                }
            }
            return result;

            async Task<ServiceInvocationResult<AddBook_Response>> exec()
            {
                // BookInfo is passed through unchanged from the caller's input; only the token
                // comes from the service.
                var request = new BookRegistry.Client.DB.AddBook_Request()
                {
                    AccessToken = accessToken!.NN("Access token not found."),
                    BookInfo = args.BookInfo,
                };
                return await ESC_Invoke_A<AddBook_Response>(argumentsObj: new AddBook_Input(request));
            }
        }
        public async Task<ServiceInvocationResult<UpdateBook_Response>> ESC_UpdateBook_A(BookRegistry.Client.DB.UpdateBook_Input args)
        {
            GeneratedToken_Info? accessToken = Services.UserAuthorizationService.AccessToken;
            ServiceInvocationResult<UpdateBook_Response>? result = await exec();
            if (result.HasResponse && result.ResponseNN.Status == GeneralApiResponse.Status_ExpiredAccessToken) {
                ServiceInvocationResult<RefreshTokens_Response> result2 = await Services.UserAuthorizationService.ESC_RefreshTokens_General_A(generateBothTokens: false);
                if (result2.HasResponse && result2.ResponseNN.Status == GeneralApiResponse.Status_Success)
                {
                    accessToken = Services.UserAuthorizationService.AccessToken;
                    result = await exec();
                }
            }
            return result;

            async Task<ServiceInvocationResult<UpdateBook_Response>> exec()
            {
                var request = new BookRegistry.Client.DB.UpdateBook_Request()
                {
                    AccessToken = accessToken!.NN("Access token not found."),
                    BookInfo = args.BookInfo,
                };
                return await ESC_Invoke_A<UpdateBook_Response>(argumentsObj: new UpdateBook_Input(request));
            }
        }
        /// <summary>
        /// Takes the book id directly rather than an input object; the request carries it together
        /// with the current token.
        /// </summary>
        public async Task<ServiceInvocationResult<RemoveBook_Response>> ESC_RemoveBook_A(Guid bookId)
        {
            GeneratedToken_Info? accessToken = Services.UserAuthorizationService.AccessToken;
            ServiceInvocationResult<RemoveBook_Response>? result = await exec();
            if (result.HasResponse && result.ResponseNN.Status == GeneralApiResponse.Status_ExpiredAccessToken) {
                ServiceInvocationResult<RefreshTokens_Response> result2 = await Services.UserAuthorizationService.ESC_RefreshTokens_General_A(generateBothTokens: false);
                if (result2.HasResponse && result2.ResponseNN.Status == GeneralApiResponse.Status_Success)
                {
                    accessToken = Services.UserAuthorizationService.AccessToken;
                    result = await exec();
                }
            }
            return result;

            async Task<ServiceInvocationResult<RemoveBook_Response>> exec()
            {
                var request = new BookRegistry.Client.DB.RemoveBook_Request()
                {
                    AccessToken = accessToken!.NN("Access token not found."),
                    BookId = bookId,
                };
                return await ESC_Invoke_A<RemoveBook_Response>(argumentsObj: new RemoveBook_Input(request));
            }
        }
    }
}
