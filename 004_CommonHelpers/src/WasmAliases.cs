// Classes that CommonHelpers files use by their simple names and that stand in CommonHelpers.WASM.
global using HArray = CommonHelpers.WASM.HArray;
global using HAssembly = CommonHelpers.WASM.HAssembly;
global using HIntPtr = CommonHelpers.WASM.HIntPtr;
global using HPropertyInfo = CommonHelpers.WASM.HPropertyInfo;
global using HMethodInfo = CommonHelpers.WASM.HMethodInfo;
global using HEnum = CommonHelpers.WASM.HEnum;
global using HSingle = CommonHelpers.WASM.HSingle;
global using HUInt16 = CommonHelpers.WASM.HUInt16;
global using HAppDomain = CommonHelpers.WASM.HAppDomain;
global using HEmptySetException = CommonHelpers.WASM.HEmptySetException;
global using HElementNotFoundException = CommonHelpers.WASM.HElementNotFoundException;
