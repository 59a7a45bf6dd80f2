/**
 *	Describes the interface used to exchange information with the server.
 *
 **/
namespace BookRegistry.Client;

using BookRegistry.Client.DB;
using CommonHelpers.WASM;

/// <summary>
/// Response to an add; NewId holds the identifier of the new book.
/// </summary>
public class AddBook_Response : GeneralApiResponse
{
	/// <summary>Provided when the operation completes successfully.</summary>
	public Guid? NewId;

	public AddBook_Response()
	{ }
	/// <summary>
	/// Wraps a plain response, for example a failure, into this typed response.
	/// </summary>
	public AddBook_Response(GeneralApiResponse simpleResponse) : base(simpleResponse)
	{ }
}//AddBook_Response class

/**
 *	Response to requests to get lists of strings (values) for database objects/entities.
 *	<br>Response to the "ESC_GetBookSelectionCollections_A" call. Is never populated with data and unused
 *	when the "Exception" is not null.
 **/
public class GetBookSelectionCollections_Response : GeneralApiResponse
{
	/// <remarks>We use initialization of all fields because a null-check will be performed in the user code
	/// (prior to reading the property values) - to avoid compiler warning.</remarks>
	internal List<BookAuthor_Item>		NAuthors		= null;
	/// <summary>
	/// All lists start null and are filled only on success.
	/// </summary>
	internal List<BookCategory_Item>	NCategories		= null;
	internal List<LiteratureGenre_Item>	NGenres			= null;
	internal List<BookPublisher_Item>	NPublishers		= null;
	internal List<BookSeries_Item>		NSeries			= null;

	/// <summary>Must not be accessed unless the call has been successful.</summary>
	public List<BookAuthor_Item>		Authors			{ get => this.GetIfSuccess(NAuthors,		nameof(Authors));		set =>  NAuthors      =  value; }
	/// <summary>Must not be accessed unless the call has been successful.</summary>
	public List<BookCategory_Item>		Categories		{ get => this.GetIfSuccess(NCategories,		nameof(Categories));		set =>  NCategories   =  value; }
	/// <summary>Must not be accessed unless the call has been successful.</summary>
	public List<LiteratureGenre_Item>	Genres			{ get => this.GetIfSuccess(NGenres,		nameof(Genres));		set =>  NGenres       =  value; }
	/// <summary>Must not be accessed unless the call has been successful.</summary>
	public List<BookPublisher_Item>		Publishers		{ get => this.GetIfSuccess(NPublishers,		nameof(Publishers));		set =>  NPublishers   =  value; }
	/// <summary>Must not be accessed unless the call has been successful.</summary>
	public List<BookSeries_Item>		Series			{ get => this.GetIfSuccess(NSeries,		nameof(Series));		set =>  NSeries       =  value; }

	public GetBookSelectionCollections_Response()
	{ }
	public GetBookSelectionCollections_Response(GeneralApiResponse simpleResponse) : base(simpleResponse)
	{ }
}//GetBookSelectionCollections_Response class

public class RemoveBook_Response : GeneralApiResponse
{
	public RemoveBook_Response()
	{ }
	public RemoveBook_Response(GeneralApiResponse simpleResponse) : base(simpleResponse)
	{ }
}//RemoveBook_Response class

/// <summary>
/// Arguments for removal; reading ID before it is set fails through Value.
/// </summary>
public class RemoveBook_Args : ApiArgumentsBase
{
	internal Guid?	NID	= null;

	public Guid	ID { get =>  Value(NID, nameof(ID)); set =>  NID  =  value; }
}//RemoveBook_Args class

/// <summary>
/// Typed list response holding the selected book items.
/// </summary>
public class SelectBooks_Response : GeneralApiResponse<SelectBooks_Item>
{
	public SelectBooks_Response()
	{ }
	public SelectBooks_Response(GeneralApiResponse simpleResponse) : base(simpleResponse)
	{ }
}//SelectBooks_Response class

public class UpdateBook_Response : GeneralApiResponse
{
	public UpdateBook_Response()
	{ }
	public UpdateBook_Response(GeneralApiResponse simpleResponse) : base(simpleResponse)
	{ }
}//UpdateBook_Response class
