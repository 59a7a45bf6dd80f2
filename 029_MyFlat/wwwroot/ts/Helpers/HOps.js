// MyFlat's page helpers, loaded by HTMLHelpers.IncludeHelperScripts in the order HOps, HObject,
// HArgChecking, HDoc, HElement, HById, HHttp, HAjax (each may use the ones before it).
// HOps: small operations on values.
var HOps = {
    /** True for null and undefined. */
    isNullOrUndefined: function (value) {
        return value === null || value === undefined;
    }
};
