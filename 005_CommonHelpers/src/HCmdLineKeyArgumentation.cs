using System;

namespace CommonHelpers
{
    // Full file's name: CmdLineKeyArg.cs.

    #region enum HCmdLineKeyArgumentation

    public enum HCmdLineKeyArgumentation
    {
        /// <summary>
        /// Associated key does not support arguments.
        /// </summary>
        None,

        /// <summary>
        /// Associated key supports optional arguments.<br/>
        /// I.e. they can be both present and absent.
        /// </summary>
        /// <note type="implement">
        /// For example: <c>HelloWorld.exe -messages Hello World.</c>
        /// </note>
        Optional,

        /// <summary>
        /// Associated key supports single obligatory argument.
        /// </summary>
        /// <note type="implement">
        /// For example: <c>Copy.exe -from C:\SourceDir -to C:\DestDir</c>.
        /// </note>
        Single,

        /// <summary>
        /// Associated key supports multiple obligatory arguments.
        /// </summary>
        /// <note type="implement">
        /// For example: <c>Copy.exe -from C:\SourceDir1 D:\SourceDir2 -to C:\DestDir</c>.
        /// </note>
        Multiple,

        /// <summary>
        /// Indicates that associated key supports array of optional
        /// arguments.<br/>
        /// I.e. they can be both present and absent.
        /// </summary>
        /// <note type="implement">
        /// For example: <c>HelloWorld.exe -messages Hello World.</c>
        /// </note>
        OptionalArray,
    }

    #endregion
}
