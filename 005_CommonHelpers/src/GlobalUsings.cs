// The files use the classes that stand only in CommonHelpers.WASM (HArray, HAssembly,
// HSimpleDictionary, …) by their simple names; the files stand in namespace CommonHelpers, so its own
// classes come first.
global using CommonHelpers.WASM;
