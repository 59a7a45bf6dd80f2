// The extension forms that the MyFlat files call with "using CommonHelpers;" (string.VerifyNotNull,
// ToWebText, Exception.GetErrorMessage; string.EqualsOrdinalIgnoreCase in 018's MyFlat_Info) stand
// in the core's CommonHelpers.WASM classes.
global using static CommonHelpers.WASM.HWasmClientExtensions;
global using static CommonHelpers.WASM.HString;
