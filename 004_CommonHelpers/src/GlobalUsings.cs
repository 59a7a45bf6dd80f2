// The CommonHelpers files use the classes that stand only in CommonHelpers.WASM (HArray, HAssembly,
// HEnum, …) by their simple names. The files stand in namespace CommonHelpers, so its own classes
// come first; the WASM namespace supplies only the names CommonHelpers lacks.
global using CommonHelpers.WASM;
