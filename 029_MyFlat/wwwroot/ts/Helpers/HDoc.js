// HDoc: the document.
var HDoc = {
    /** Calls action once the document has been parsed (at once when it already has). */
    onReady: function (action) {
        HArgChecking.verifyNotNull(action, "action");
        if (document.readyState === "loading")
            document.addEventListener("DOMContentLoaded", action);
        else
            action();
    }
};
