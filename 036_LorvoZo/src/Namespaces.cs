// Namespaces that the WPF part's files name in using directives. An empty namespace of another
// assembly is not visible here, so these are declared again.

namespace LorvoZo.PAccess
{
}

namespace LorvoZo.Plus.Support
{
}
