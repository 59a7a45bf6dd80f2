// HObject: operations on plain objects.
var HObject = {
    /** The own enumerable properties of obj as [name, value] pairs, without null or undefined values. */
    definedEntries: function (obj) {
        var entries = [];
        for (var name in obj) {
            if (Object.prototype.hasOwnProperty.call(obj, name) && !HOps.isNullOrUndefined(obj[name]))
                entries.push([name, obj[name]]);
        }
        return entries;
    }
};
