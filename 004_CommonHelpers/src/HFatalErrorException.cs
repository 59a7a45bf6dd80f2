/*
 * HException subtype with a single internal message constructor, so only this assembly can create
 * it.
 */
namespace CommonHelpers
{
  public class HFatalErrorException : HException
  {
    internal HFatalErrorException(string message)
      : base(message)
    {
    }
  }
}
