// HAjax: requests to the service's API from the page.
var HAjax = {
    /**
     * GET url with the parameters as its query; onSuccess(json) receives the parsed JSON of a 2xx
     * answer, onFailure(httpStatus, text) any other answer (status 0 when no answer came).
     */
    getJson: function (url, parameters, onSuccess, onFailure) {
        HArgChecking.verifyNotNull(url, "url");
        HArgChecking.verifyNotNull(onSuccess, "onSuccess");
        HArgChecking.verifyNotNull(onFailure, "onFailure");
        fetch(url + HHttp.queryString(parameters), { headers: { "Accept": "application/json" }, credentials: "same-origin" })
            .then(function (response) {
                if (!response.ok)
                    return response.text().then(function (text) { onFailure(response.status, text || response.statusText); });
                return response.json().then(onSuccess);
            })
            .catch(function (error) { onFailure(0, String(error)); });
    }
};
