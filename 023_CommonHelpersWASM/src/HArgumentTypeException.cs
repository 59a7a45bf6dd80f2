using System;
using System.Runtime.Serialization;
using System.Text;


namespace CommonHelpers.WASM {
  /// <summary>
  /// The exception that is thrown when a type of value does not have its authority
  /// </summary>
  [Serializable]
  public class HArgumentTypeException : HException {
    /// <summary>
    /// Null unless one of the constructors taking paramName was used.
    /// </summary>
    public String ParamName { get; private set; }

    /// <summary>
    /// Constructor for type of value checking fails which type to represent
    /// </summary>
    public HArgumentTypeException()
      : this(message:  null)
    {}

    /// <summary>
    /// Constructor for proper message text and no inner error
    /// </summary>
    public HArgumentTypeException(String message)
      : base(message, innerException: null)
    {}


    /// <summary>
    /// Constructor for proper message text and inner error
    /// </summary>
    public HArgumentTypeException(String message, Exception innerException)
      : base(message, innerException)
    {}


    #region Create with default error message text
    /// <summary>
    /// Constructor for default message and no inner error
    /// </summary>
    public HArgumentTypeException(Type type)
      : this(type, innerException: null)
    {}

    /// <summary>
    /// Constructor for default message and inner error
    /// </summary>
    public HArgumentTypeException(Type type, Exception innerException)
      : this(PrepareMessageFor(type), innerException)
    {}
    #endregion


    #region Create with (paramName) argument
    /// <summary>
    /// Constructor for proper message text, no inner error and type name string as: ParamName
    /// </summary>
    public HArgumentTypeException(String message, String paramName)
      : this(message, paramName, innerException: null)
    {}


    /// <summary>
    /// Constructor for proper message text, inner error and type name string as: ParamName
    /// </summary>
    public HArgumentTypeException(String message, String paramName, Exception innerException)
      : base(message, innerException)
    {
      ParamName = paramName;
    }
    #endregion


    #region Create with (paramName) argument and default error message text
    /// <summary>
    /// Constructor for default message, no inner error and type name string as: ParamName
    /// </summary>
    public HArgumentTypeException(Type type, String paramName)
      : this(type, paramName, innerException: null)
    {}

    /// <summary>
    /// Constructor for default message, inner error and type name string as: ParamName
    /// </summary>
    public HArgumentTypeException(Type type, String paramName, Exception innerException)
      : this(PrepareMessageFor(type), paramName, innerException)
    {}
    #endregion


    #region Message definition
    /// <summary>
    /// Item for provision as default message text acceptable
    /// </summary>
    /// <param name="type">Type of value contract is failed</param>
    /// <returns></returns>
    public static String PrepareMessageFor(Type type) {
      // A null type throws ArgumentNullException at construction. For example, new
      // HArgumentTypeException((Type)null) never builds the type exception.
      HArgChecking.VerifyNotNull(type);

      // Example: for typeof(int) the message is "value of type Int32 is problem". Only the short
      // Name is used, without the namespace.
      return new StringBuilder()
        .Append($"value of type {type.Name} is problem")
        .ToString()
        ;
    }
    #endregion


    /// <summary>
    /// Deserialization constructor. ParamName is not restored by it.
    /// </summary>
    protected HArgumentTypeException(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {}
  }
}
