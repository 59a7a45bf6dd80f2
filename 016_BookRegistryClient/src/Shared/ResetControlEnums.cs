using System;

namespace BookRegistry.Client.Shared
{
    /// <summary>"Custom HTML Object" type. Used by "AResetControl".</summary>
    public enum ResetControlTarget
    {
        /// <summary>
        /// Undefined comes first, so an unset target is the default.
        /// </summary>
        Undefined,
        DropDownList,
        EditBox
    }

    /// <summary>Type of "reset" operation. Used by "AResetControl".</summary>
    public enum ResetControlType
    {
        /// <summary>Just "set to null".</summary>
        Reset,
        /// <summary>"Set to null" & show up a list.</summary>
        UpReset
    }
}
