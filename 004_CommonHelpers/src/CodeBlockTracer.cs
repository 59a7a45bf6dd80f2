/*
 * Writes a matching pair of neutral trace lines around a block of code. The constructor prints an
 * entry line naming the block, and DoDispose prints the exit line with the same name. HDebug and
 * HTrace create it and end it through the static Dispose.
 */
using System.Reflection;

namespace CommonHelpers
{
  internal class CodeBlockTracer
  {

    private const HTraceMessageCategory _Category_ = HTraceMessageCategory.Neutral;

    private Tracer _Tracer_;

    private string _BlockName_;

    public CodeBlockTracer(bool debug, string blockName)
    {

      _Tracer_ = debug ? HDebug.Tracer : HTrace.Tracer;
      _Tracer_.Print(_Category_, "=== In \"{0}\": ===", blockName);

      _BlockName_ = blockName;
    }

    public CodeBlockTracer(bool debug, string blockNameFmt, params object[] parameters)
      : this(debug, string.Format(blockNameFmt, parameters))
    {
    }

    public CodeBlockTracer(bool debug, MethodBase method)
      : this(debug, string.Format("[{0}] {1}", method.DeclaringType, method))
    {
    }

    /// <summary>
    /// Accepts null because HDebug and HTrace leave their field null when tracing is off for the
    /// caller.
    /// </summary>
    public static void Dispose(CodeBlockTracer instance)
    {
      if (instance != null)
        instance.DoDispose();
    }

    private void DoDispose()
    {
      _Tracer_.Print(_Category_, "=== Out of \"{0}\". ===", _BlockName_);
    }

  }
}
