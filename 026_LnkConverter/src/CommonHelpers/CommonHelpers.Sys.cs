// Program.cs and AppFailureException.cs import the namespace CommonHelpers.Sys; the library
// CommonHelpers.Sys declares its types in the namespace CommonHelpers, so the imported namespace is
// declared here (it holds nothing they use).
namespace CommonHelpers.Sys
{
}
