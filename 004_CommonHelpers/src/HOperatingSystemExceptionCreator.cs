using System;

namespace CommonHelpers
{
  public static class HOperatingSystemExceptionCreator
  {
    /// <summary>
    /// The operation is not supported by this operating system; messageFmt is formatted with
    /// parameters.
    /// </summary>
    public static NotSupportedException NotSupportedFormat(string messageFmt, params object[] parameters)
    {
      return new NotSupportedException(string.Format(messageFmt, parameters));
    }
  }
}
