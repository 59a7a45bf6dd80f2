using System;
using System.Text;
using System.Runtime.Serialization;


namespace CommonHelpers.WASM {
  /// <summary>
  /// The exception that is thrown when a type is not suitable for construction
  /// </summary>
  [Serializable]
  public class HGenericTypeException : HException {

    /// <summary>
    /// Constructor for type isn't suitable for constructing generics
    /// </summary>
    public HGenericTypeException()
      : this(message:  null)
    {}


    /// <summary>
    /// Constructor for proper message text and no inner error
    /// </summary>
    public HGenericTypeException(String message)
      : base(message, innerException: null)
    {}


    /// <summary>
    /// Constructor for proper message text and inner error
    /// </summary>
    public HGenericTypeException(String message, Exception innerException)
      : base(message, innerException)
    {}


    /// <summary>
    /// Constructor for default message and no inner error
    /// </summary>
    public HGenericTypeException(Type type)
      : this(type, innerException: null)
    {}


    /// <summary>
    /// Constructor for default message and inner error
    /// </summary>
    public HGenericTypeException(Type type, Exception innerException)
      : this(PrepareMessageFor(type), innerException)
    {}


    #region Message definition
    /// <summary>
    /// Item for provision as default message text acceptable
    /// </summary>
    /// <param name="type">Type which isn't suitable for constructing generics</param>
    /// <returns></returns>
    public static String PrepareMessageFor(Type type) {
      // A null type throws ArgumentNullException before the exception text is built.
      HArgChecking.VerifyNotNull(type);

      // Example: for typeof(string) the message is "type String is not suitable for constructing
      // generics".
      return new StringBuilder()
        .Append($"type {type.Name} is not suitable for constructing generics")
        .ToString()
        ;
    }
    #endregion


    protected HGenericTypeException(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {}
  }
}
