using System;
using System.Runtime.Serialization;


namespace CommonHelpers.WASM {
  /// <summary>
  /// The exception that is thrown when a result-value is invalid
  /// </summary>
  [Serializable]
  public class HResultException : HException {

    /// <summary>
    /// Constructor for result-value has no expected characteristics without custom message text
    /// </summary>
    public HResultException()
      : this(message:  null)
    {}


    /// <summary>
    /// Constructor for result-value has no expected characteristics with proper message text and no inner error
    /// </summary>
    public HResultException(String message)
      : base(message, innerException: null)
    {}


    /// <summary>
    /// Constructor for result-value has no expected characteristics with proper message text and inner error
    /// </summary>
    public HResultException(String message, Exception innerException)
      : base(message, innerException)
    {}


    protected HResultException(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {}
  }
}
