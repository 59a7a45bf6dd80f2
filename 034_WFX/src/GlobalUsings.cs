// ConsolePictureBox uses HSimpleDictionary<,>, which stands only in CommonHelpers.WASM (the core library).
global using CommonHelpers.WASM;
// Classes that stand in both namespaces: the WFX files mean the CommonHelpers ones.
global using HArgChecking = CommonHelpers.HArgChecking;
global using HArith = CommonHelpers.HArith;
