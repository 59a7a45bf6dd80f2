// The namespace that the MyFlat files import ("using DebugCodes;"); none of them uses a member of it,
// so it holds none.
namespace DebugCodes
{
}
