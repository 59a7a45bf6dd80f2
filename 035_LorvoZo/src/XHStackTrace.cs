/*
 * Turns a captured stack trace into text, dropping one trailing line break. Each capturing
 * overload builds a StackTrace and passes it to GetText(StackTrace).
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace LorvoZo
{
    public static class XHStackTrace
    {
        #region >--< !!! StaticConstructor !!! >------------------------------------------------------------------------

        static XHStackTrace()
        {
            LorvoZo_Core.Access();
        }

        #endregion
        #region >--< Methods >-------------------------------------------------------------------------------------------

        /// <summary>
        /// NoInlining keeps this method as its own frame, so skipping 1 frame starts the trace at
        /// the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetText()
        {
            return GetText(new StackTrace(1));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetText(bool needFileInfo)
        {
            return GetText(new StackTrace(needFileInfo));
        }

        /// <summary>
        /// The added 1 skips this method's own frame, so skipFrames 0 starts at the caller. Values
        /// below -1 give StackTrace a negative count, which it rejects.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetText(int skipFrames)
        {
            return GetText(new StackTrace(skipFrames + 1));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetText(int skipFrames, bool needFileInfo)
        {
            return GetText(new StackTrace(skipFrames + 1, needFileInfo));
        }

        public static string GetText(StackTrace stackTrace)
        {
            XHArgChecking.VerifyNotNull(stackTrace);
            string result = stackTrace.ToString();
            // Removes exactly one NewLine, so "   at A()" followed by NewLine becomes "   at A()".
            return result.EndsWith(Environment.NewLine) ? result.Remove(result.Length - Environment.NewLine.Length) : result;
        }

        #endregion
    }
}
