/*
 * Factory for the library's InvalidOperationException messages. Each property read or call creates
 * a new exception. All formatted messages go through Create, which null-checks its inputs and
 * formats them with XHString.FormatAsText.
 */
using System;
using System.Runtime.CompilerServices;

namespace LorvoZo
{
  public static class XHInvOpExceptionCreator
  {

    /// <summary>
    /// Even though this is a property, each read returns a fresh instance, never a shared one.
    /// </summary>
    public static InvalidOperationException EmptyCollection
    {
      get
      {
        return new InvalidOperationException("Collection is empty.");
      }
    }

    public static InvalidOperationException InvalidStaticOperation
    {
      get
      {
        return new InvalidOperationException("Invalid static operation.");
      }
    }

    public static InvalidOperationException PropertyWasNotSpecified(
      String name
      )
    {
      XHArgChecking.VerifyNotNull(name);
      return Create("Property was not specified: \"{0}\".", name);
    }

    public static InvalidOperationException ObjectMustBeDisposedSynchronously(
      Object obj
      )
    {
      XHArgChecking.VerifyNotNull(obj);
      // The message names the runtime type, for example a derived disposable class, not the
      // declared Object parameter type.
      return Create("Object of type \"{0}\" must be disposed synchronously.", obj.GetType());

    }

    public static InvalidOperationException Create(
      String messageFmt, params Object?[]? parameters
      )
    {
      XHArgChecking.VerifyNotNulls(messageFmt, parameters);

      return new InvalidOperationException(
        XHString.FormatAsText(messageFmt, parameters));
    }

    static XHInvOpExceptionCreator()
    {
      LorvoZo_Core.Access();
    }
  }

}
