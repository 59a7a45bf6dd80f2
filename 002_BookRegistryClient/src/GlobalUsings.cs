// The client files import CommonHelpers.WASM; these markers, bases and helpers stand in the
// CommonHelpers namespace of the same core library and are joined here by alias.
global using HAsyncStaticAttribute = CommonHelpers.HAsyncStaticAttribute;
global using HDisposable = CommonHelpers.HDisposable;
global using HException = CommonHelpers.HException;
global using HInvOpExceptionCreator = CommonHelpers.HInvOpExceptionCreator;
global using HNotNullAttribute = CommonHelpers.HNotNullAttribute;
global using HOptionalAttribute = CommonHelpers.HOptionalAttribute;
global using HOptionalResultAttribute = CommonHelpers.HOptionalResultAttribute;
global using HOptionalThroughMinusOneAttribute = CommonHelpers.HOptionalThroughMinusOneAttribute;
global using HOptionalValueAttribute = CommonHelpers.HOptionalValueAttribute;
global using HRelOptAttribute = CommonHelpers.HRelOptAttribute;
global using HRequiredAttribute = CommonHelpers.HRequiredAttribute;
global using HReturnsNullAttribute = CommonHelpers.HReturnsNullAttribute;
global using HStrictResultAttribute = CommonHelpers.HStrictResultAttribute;
global using HSyncOnlyDisposableAttribute = CommonHelpers.HSyncOnlyDisposableAttribute;
global using HThread = CommonHelpers.HThread;
global using HUnsuccessException = CommonHelpers.HUnsuccessException;
global using HUnsuccessExceptionCreator = CommonHelpers.HUnsuccessExceptionCreator;
