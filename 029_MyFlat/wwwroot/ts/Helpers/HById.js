// HById: elements by their identifiers.
var HById = {
    /** The element with the given id; a missing one throws an Error. */
    get: function (id) {
        var element = document.getElementById(HArgChecking.verifyNotNull(id, "id"));
        if (element === null)
            throw new Error('Element "' + id + '" is not found.');
        return element;
    }
};
