// Namespaces that the library's files name in using directives.

namespace LorvoZo.Private
{
}

namespace LorvoZo.Commons
{
}
