// Namespaces that client files import and whose members are those of the enclosing namespaces;
// the declarations make the imports resolve.
namespace TELRENEX.Fore { }
namespace TELRENEX.Json { }
namespace TELRENEX.ComponentModel.DataAnnotations { }
namespace BookRegistry.Client.Layout { }
namespace CommonHelpers.WASM.HEDialogs { }
