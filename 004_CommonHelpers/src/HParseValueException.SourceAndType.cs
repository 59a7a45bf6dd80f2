using System;

namespace CommonHelpers
{
  public partial class HParseValueException
  {
    /// <summary>
    /// The text src could not be read as a value of type valueType (either may be null).
    /// </summary>
    public HParseValueException(String src, Type valueType)
      : base(src == null ? "Value string is null."
          : String.Format("\"{0}\" is not a valid {1} value.", src, valueType != null ? valueType.Name : "?"))
    {
    }
  }
}
