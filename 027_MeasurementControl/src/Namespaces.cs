// Namespaces that the program's files name in using directives. An empty namespace of another
// assembly is not visible here, so these are declared again.

namespace LorvoZo.Windows
{
}

namespace LorvoZo.Core
{
}
