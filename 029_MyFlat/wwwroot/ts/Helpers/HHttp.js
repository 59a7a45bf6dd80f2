// HHttp: parts of HTTP requests.
var HHttp = {
    /** "?name=value&..." of the parameters' defined values (URI-encoded); "" when there are none. */
    queryString: function (parameters) {
        var pairs = HObject.definedEntries(parameters || {}).map(function (entry) {
            return encodeURIComponent(entry[0]) + "=" + encodeURIComponent(String(entry[1]));
        });
        return pairs.length > 0 ? "?" + pairs.join("&") : "";
    }
};
