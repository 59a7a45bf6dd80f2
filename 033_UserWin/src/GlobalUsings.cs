// UXWindow names ZenveNia's RECT (028, built into this assembly) by its simple name.
global using Win32_RECT = ZenveNia.Win32_RECT;
// UXWinResources uses the CommonHelpers.WASM class by its simple name (core notes: WASM aliases).
global using HPropertyInfo = CommonHelpers.WASM.HPropertyInfo;
