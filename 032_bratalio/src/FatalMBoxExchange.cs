/*
 * Mutable holder that passes message box text, caption, type, result and exception.
 */
namespace bratalio
{
  internal class FatalMBoxExchange
  {
    public string Text, Caption;
    public uint Type;
    public int Result;
    public System.Exception Exception;
  }
}
