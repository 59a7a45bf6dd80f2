namespace BookRegistry.Client;

using System.Threading.Tasks;
using BookRegistry.Client.DB;

/// <summary>
/// Client calls for the book catalogue operations; each method sets an automatic operation text
/// before invoking.
/// </summary>
internal class HomeService : XServiceBase
{
	public HomeService()
	{
		// A null base name is passed to the service base class.
		ServiceBaseName = null;
	}//HomeService.ctor

	/// <summary>Selects brief generalized information about the books (e.g. for display in the UI control).
	/// Args must be of type <see cref="SelectBooks_Input"/>.</summary>
	public async Task<ServiceInvocationResult<SelectBooks_Response>> ESC_SelectBooks_A(SelectBooks_Input args)
	{
		SetOperationTextAuto();
		return await this.ESC_Invoke_A<SelectBooks_Response>(args);
	}//ESC_SelectBooks_A

	/// <summary>Gets the lists of authors, categories, genres, publishers and series.</summary>
	public async Task<ServiceInvocationResult<GetBookSelectionCollections_Response>> ESC_GetBookSelectionCollections_A()
	{
		SetOperationTextAuto();
		// Sends only the shared argument base, which carries the query language.
		return await this.ESC_Invoke_A<GetBookSelectionCollections_Response>(new ApiArgumentsBase());
	}//ESC_GetBookSelectionCollections_A

	/// <summary>Adds new book to database.</summary>
	public async Task<ServiceInvocationResult<AddBook_Response>> ESC_AddBook_A(AddBook_Input args)
	{
		SetOperationTextAuto();
		return await this.ESC_Invoke_A<AddBook_Response>(args);
	}//ESC_AddBook_A

	/// <summary>Updates existing book's information to a new state.</summary>
	public async Task<ServiceInvocationResult<UpdateBook_Response>> ESC_UpdateBook_A(UpdateBook_Input args)
	{
		SetOperationTextAuto();
		return await this.ESC_Invoke_A<UpdateBook_Response>(args);
	}//ESC_UpdateBook_A

	/// <summary>Removes specified book from the database.</summary>
	public async Task<ServiceInvocationResult<RemoveBook_Response>> ESC_RemoveBook_A(Guid bookId)
	{
		SetOperationTextAuto();
		// Wraps the id in RemoveBook_Args so the language field is sent along with it.
		return await this.ESC_Invoke_A<RemoveBook_Response>(new RemoveBook_Args { ID = bookId });
	}//ESC_RemoveBook_A
}//HomeService class
