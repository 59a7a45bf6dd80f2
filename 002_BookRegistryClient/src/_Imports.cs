/*
 * An empty class whose Execute method does nothing.
 */
using TELRENEX;
using CommonHelpers.WASM;
using CommonHelpers.WASM.HEDialogs;

namespace BookRegistry.Client
{
  ///<summary/>
  public class _Imports
  {
    protected void Execute() { }
  }
}
