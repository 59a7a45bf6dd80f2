// TELRENEX files import CommonHelpers.WASM; the markers and base classes below stand in the
// CommonHelpers namespace of the same core library, so they are joined here by alias.
global using HRequiredAttribute = CommonHelpers.HRequiredAttribute;
global using HReturnsFalseAttribute = CommonHelpers.HReturnsFalseAttribute;
global using HReturnsNullAttribute = CommonHelpers.HReturnsNullAttribute;
global using HStrictResultAttribute = CommonHelpers.HStrictResultAttribute;
global using HSyncOnlyDisposableAttribute = CommonHelpers.HSyncOnlyDisposableAttribute;
global using HFakeException = CommonHelpers.HFakeException;
global using HDisposable = CommonHelpers.HDisposable;
// The service locator and the not-null interpreter are named after the older framework in some
// files; they are the same classes as ServicesAFX and NotNullInterpreter_AFX.
global using ServicesBRATADEX = TELRENEX.ServicesAFX;
global using NotNullInterpreter_BRATADEX = TELRENEX.NotNullInterpreter_AFX;
global using HException = CommonHelpers.HException;
global using HInvOpExceptionCreator = CommonHelpers.HInvOpExceptionCreator;
