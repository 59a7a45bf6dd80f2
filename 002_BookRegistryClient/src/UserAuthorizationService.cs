/*
 * Holds the current JWT pair on the client: a successful login or refresh stores the returned
 * tokens and sets the authorization header from the access token, while a failed call or
 * ResetTokens clears the header. Both refresh entry points share one private method and differ
 * only in the caller name that CallerMemberName supplies, which AddressOf turns into the server
 * address.
 */
namespace BookRegistry.Client;

using CommonHelpers.WASM;
using static Program;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

internal class UserAuthorizationService : XServiceBase
{
	public GeneratedToken_Info AccessToken { get; private set; }
	public GeneratedToken_Info RefreshToken { get; private set; }

	public void ResetTokens()
	{
		AccessToken = RefreshToken = null;
		ResetAuthorizationHeader();
	}//ResetTokens

	public async Task<ServiceInvocationResult<AuthorizeUser_Response>> ESC_AuthorizeUser_A(string loginName, string password)
	{
		if (IsDebugConfiguration)
			SetOperationTextAuto();
		else
			SetOperationText("Authorization");

		ServiceInvocationResult<AuthorizeUser_Response> sir = await ServiceInvocation.ESC_Invoke_A<AuthorizeUser_Response>
		(AddressOf(nameof(ESC_AuthorizeUser_A)),
		/*args*/new AuthorizeUser_Args { LoginName = loginName, Password = password });

		if (sir.Success)
		{
			AuthorizeUser_Response rsp = sir.ResponseNN;
			AccessToken = rsp.AccessToken;
			RefreshToken = rsp.RefreshToken;
			// Only the access token goes into the header; the refresh token is just kept.
			AssignAuthorizationHeader(AccessToken);
		}//if
		else
			ResetAuthorizationHeader();

		return sir;
	}//ESC_AuthorizeUser_A

	public Task<ServiceInvocationResult<RefreshTokens_Response>> ESC_RefreshTokens_General_A(bool generateBothTokens) => DoRefreshTokens_A(generateBothTokens);
	public Task<ServiceInvocationResult<RefreshTokens_Response>> ESC_RefreshTokens_Admin_A(bool generateBothTokens) => DoRefreshTokens_A(generateBothTokens);

	private async Task<ServiceInvocationResult<RefreshTokens_Response>> DoRefreshTokens_A(bool generateBothTokens, [HRequired, CallerMemberName]string methodName = null)
	{
		ServiceInvocationResult<RefreshTokens_Response> sir = await ServiceInvocation.ESC_Invoke_A<RefreshTokens_Response>
		(	AddressOf(HArgChecking.NN(methodName)),
			new RefreshTokens_Args { GenerateBothTokens = generateBothTokens }
		);

		if (sir.Success)
		{
			RefreshTokens_Response rsp = sir.ResponseNN;
			AccessToken = rsp.AccessToken;
			// The refresh token is replaced only when both tokens were requested and the server
			// sent one; with generateBothTokens false, the token from login stays.
			if (generateBothTokens)
			{
				if (rsp.RefreshToken != null)
					RefreshToken = rsp.RefreshToken;
				else
					Debug.WriteLine("The server has not returned refresh token.");
			}//if
			AssignAuthorizationHeader(AccessToken);
		}//if
		else
			ResetAuthorizationHeader();
		// Returns a new result built from the response when there is one, otherwise from the
		// exception.
		return sir.HasResponse ? new ServiceInvocationResult<RefreshTokens_Response>(sir.ResponseNN) : new ServiceInvocationResult<RefreshTokens_Response>(sir.ExceptionNN);
	}//{General|Admin}_DoRefreshTokens_A
}//UserAuthorizationService class
