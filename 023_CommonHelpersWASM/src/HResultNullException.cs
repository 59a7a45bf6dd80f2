using System;
using System.Runtime.Serialization;


namespace CommonHelpers.WASM {
  /// <summary>
  /// The exception that is thrown when result-value is null
  /// </summary>
  [Serializable]
  public class HResultNullException : HResultException {

    /// <summary>
    /// Constructor for result-value is NULL unexpectedly without specified exeption message
    /// </summary>
    public HResultNullException()
      : this(message:  null)
    {}


    /// <summary>
    /// Constructor for proper message text and no inner error
    /// </summary>
    public HResultNullException(String message)
      : base(message, innerException: null)
    {}


    /// <summary>
    /// Constructor for proper message text and inner error
    /// </summary>
    public HResultNullException(String message, Exception innerException)
      : base(message, innerException)
    {}


    protected HResultNullException(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {}
  }
}
