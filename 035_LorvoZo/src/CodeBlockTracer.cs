/*
 * Brackets a block of code with a pair of "In" and "Out of" trace lines. The constructor picks
 * XHDebug.Tracer or XHTrace.Tracer and prints the entry line, and the static Dispose prints the
 * exit line with the same name and tracer. The type is not IDisposable, so callers pair Dispose
 * with construction themselves, for example in a finally block.
 */
using System.Reflection;

namespace LorvoZo
{
    internal class CodeBlockTracer
    {
        private const XHTraceMessageCategory _Category_ = XHTraceMessageCategory.Neutral;

        private Tracer _Tracer_;
        private string _BlockName_;

        public CodeBlockTracer(bool debug, string blockName)
        {
            _Tracer_ = debug ? XHDebug.Tracer : XHTrace.Tracer;
            _Tracer_.Print(XHTraceMessageCategory.Neutral, "=== In \"{0}\": ===", blockName);
            _BlockName_ = blockName;
        }

        public CodeBlockTracer(bool debug, string blockNameFmt, params object[] parameters) : this(debug, string.Format(blockNameFmt, parameters)) {}

        /// <summary>
        /// Names the block as "[DeclaringType] method", for example "[LorvoZo.Foo] Void
        /// Bar(Int32)".
        /// </summary>
        public CodeBlockTracer(bool debug, MethodBase method) : this(debug, string.Format("[{0}] {1}", method.DeclaringType, method)) {}

        public static void Dispose(CodeBlockTracer instance)
        {
            if (instance != null) instance.DoDispose();
        }

        private void DoDispose()
        {
            _Tracer_.Print(XHTraceMessageCategory.Neutral, "=== Out of \"{0}\". ===", _BlockName_);
        }
    }
}
