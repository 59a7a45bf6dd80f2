// HArgChecking: argument checks.
var HArgChecking = {
    /** Returns value; null or undefined throws an Error naming the argument. */
    verifyNotNull: function (value, argumentName) {
        if (HOps.isNullOrUndefined(value))
            throw new Error('Argument "' + argumentName + '" is null or undefined.');
        return value;
    }
};
