namespace BookRegistry.Client;

using BookRegistry.Client.DB;
using CommonHelpers.WASM;

/// <summary>Information about JWT that represents a part of response.</summary>
/// <remarks>A property of <see cref="AuthorizeUser_Response"/> type.</remarks>
public class GeneratedToken_Info : ApiPropertiesBase
{
	/// <remarks>"Encode" the token (serialize most of its fields) to this property (e.g. using .WriteToken).</remarks>
	internal string		NEncodedJwt	= null;
	/// <remarks>The JWT's Identity name and «my-login» as stored in "AspNetUsers" table.</remarks>
	internal string		NIdentityName	= null;
	/// <remarks>The JWT's Role name such as: «own-jobs-only», «org-jobs-only», «admin». May be null is some implementations.</remarks>
	internal string		NRoleName	= null;
	/// <remarks>Expiration date and time (UTC) of the "Encoded/-able" JWT.</remarks>
	internal DateTime?	NExpirationUtc	= null;

	/// <summary>Provided when the operation completes successfully.
	/// <br>Represents JWT in a serialized form. Stored as a «claims» when the user logs in.</summary>
	public string	EncodedJwt		{ get =>  Get(NEncodedJwt,	nameof(EncodedJwt));	set => NEncodedJwt	= value; }
	/// <summary>Provided when the operation completes successfully.
	/// <br>The JWT's Identity name and «my-login» as stored in "AspNetUsers" table.</summary>
	public string	IdentityName		{ get =>  Get(NIdentityName,	nameof(IdentityName));	set => NIdentityName	= value; }
	/// <summary>Provided when the operation completes successfully.
	/// <br>The JWT's Role name such as: «own-jobs-only», «org-jobs-only», «admin».</summary>
	public string	RoleName		{ get =>  Get(NRoleName,	nameof(RoleName));	set => NRoleName	= value; }
	/// <summary>Provided when the operation completes successfully.
	/// <br>Expiration date and time (UTC) of the given JWT.</summary>
	public DateTime	ExpirationUtc		{ get =>  Value(NExpirationUtc,	nameof(ExpirationUtc));	set => NExpirationUtc	= value; }
}//GeneratedToken_Info class

/**
 *	Provides login and password as string arguments to corresponding method.
 *	Returned information to be used for obtaining authorization via «Identity» mechanism.
 *	<br>Call scheme: {string login, string password}.
 **/
public class AuthorizeUser_Response : GeneralApiResponse
{
	/// <summary>
	/// Backing fields stay null until set; the public getters check them on read.
	/// </summary>
	internal ServiceUser_Info	NUserInfo		= null;
	internal string			NRoleName		= null;
	internal DateTime?		NLoginUtc		= null;
	internal GeneratedToken_Info	NAccessToken		= null;
	/// <summary>
	/// The server fills both tokens on a successful sign-in.
	/// </summary>
	internal GeneratedToken_Info	NRefreshToken		= null;

	/// <summary>Provided when the operation completes successfully.</summary>
	public ServiceUser_Info		UserInfo		{ get =>  Get(NUserInfo,	nameof(UserInfo));	set => NUserInfo	= value; }
	/// <summary>Provided when the operation completes successfully. Duplicates RoleName information in AccessToken.</summary>
	public string			RoleName		{ get =>  Get(NRoleName,	nameof(RoleName));	set => NRoleName	= value; }
	/// <summary>Provided when the operation completes successfully. UTC date and time when the login completed successfully.</summary>
	public DateTime			LoginUtc		{ get =>  Value(NLoginUtc,	nameof(LoginUtc));	set => NLoginUtc	= value; }
	/// <summary>Provided when the operation completes successfully.</summary>
	public GeneratedToken_Info	AccessToken		{ get =>  Get(NAccessToken,	nameof(AccessToken));	set => NAccessToken	= value; }
	/// <summary>Provided when the operation completes successfully.</summary>
	public GeneratedToken_Info	RefreshToken		{ get =>  Get(NRefreshToken,	nameof(RefreshToken));	set => NRefreshToken	= value; }

	public AuthorizeUser_Response()
	{ }
	public AuthorizeUser_Response(GeneralApiResponse simpleResponse) : base(simpleResponse)
	{ }
}//AuthorizeUser_Response class

/// <summary>
/// Sign-in credentials; both getters fail if read while unset.
/// </summary>
public class AuthorizeUser_Args : ApiArgumentsBase
{
	internal string	NLoginName		= null;
	internal string	NPassword		= null;

	/// <summary>Login name of the authorizing user.<br>Corresponds to the DB-table.column: «AspNetUsers.[LoginName]».</summary>
	public string	LoginName		{ get => Get(NLoginName, nameof(LoginName));	set => NLoginName	= value; }
	/// <summary>Password of the authorizing user.</summary>
	public string	Password		{ get => Get(NPassword,  nameof(Password));	set => NPassword	= value; }
}//AuthorizeUser_Args class

public class RefreshTokens_Response : GeneralApiResponse
{
	/// <summary>
	/// Only the access token is checked on read; RefreshToken may legitimately be null.
	/// </summary>
	internal GeneratedToken_Info	NAccessToken		= null;

	/// <summary>Provided when the operation completes successfully.</summary>
	public GeneratedToken_Info	AccessToken		{ get =>  Get(NAccessToken,	nameof(AccessToken));	set =>  NAccessToken	=  value; }
	/// <summary>Provided when the operation completes successfully, depending on the args and server-side settings.</summary>
	public GeneratedToken_Info	RefreshToken		{ get; set; }

	public RefreshTokens_Response()
	{ }
	public RefreshTokens_Response(GeneralApiResponse simpleResponse) : base(simpleResponse)
	{ }
}//RefreshTokens_Response class

public class RefreshTokens_Args : ApiArgumentsBase
{
	/// <summary>
	/// Must be set before it is read, because Value fails on null.
	/// </summary>
	internal bool?	NGenerateBothTokens	= null;

	public bool	GenerateBothTokens		{ get =>  Value(NGenerateBothTokens, nameof(GenerateBothTokens));	set =>  NGenerateBothTokens	=  value; }
}//RefreshTokens_Args class
