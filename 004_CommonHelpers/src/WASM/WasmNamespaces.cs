// Namespaces that the CommonHelpers.WASM files import. Their members are those of the enclosing
// namespaces; the declarations make the imports resolve.
namespace CommonHelpers.WASM.HArrays { }
namespace CommonHelpers.WASM.HStacking { }
namespace CommonHelpers.WASM.HEscapingExceptions { }
namespace CommonHelpers.WASM.HText { }
namespace CommonHelpers.WASM.HTextLines { }
