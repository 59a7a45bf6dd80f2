// HElement: elements of the document.
var HElement = {
    /** A new element of the given tag holding text. */
    create: function (tagName, text) {
        var element = document.createElement(HArgChecking.verifyNotNull(tagName, "tagName"));
        element.textContent = HOps.isNullOrUndefined(text) ? "" : String(text);
        return element;
    },
    /** Replaces the element's content with text. */
    setText: function (element, text) {
        HArgChecking.verifyNotNull(element, "element").textContent = HOps.isNullOrUndefined(text) ? "" : String(text);
    },
    /** Removes the element's children. */
    clear: function (element) {
        HArgChecking.verifyNotNull(element, "element");
        while (element.firstChild)
            element.removeChild(element.firstChild);
    }
};
