using System;
using System.Runtime.Serialization;


namespace CommonHelpers.WASM {
  /// <summary>
  /// The exception that is thrown when a programmer assertion is invalid
  /// </summary>
  public class HAssertionFailedException : HException, HIThroughExceptionMarker {

    #region Messages for cases of dealing with exceptions

    /// <summary>
    /// Constructor for expected asserion fail without any details
    /// </summary>
    public HAssertionFailedException()
      : base()
    {}


    /// <summary>
    /// Constructor for expected asserion fail with default message text
    /// </summary>
    public HAssertionFailedException(String message)
      : base(message, null)
    {}


    /// <summary>
    /// Constructor for expected asserion fail with custom message text
    /// </summary>
    public HAssertionFailedException(String message, Exception innerException)
      : base(message, innerException)
    {}


    /// <summary>
    /// Constructor for expected asserion fail without custom message text, but with custom associated data
    /// </summary>
    public HAssertionFailedException(Object associatedData)
      : base(message: null, innerException: null, associatedData)
    {}


    /// <summary>
    /// Constructor for expected asserion fail with custom message text and custom associated data
    /// </summary>
    public HAssertionFailedException(String message, Object associatedData)
      : base(message, innerException: null, associatedData)
    {}


    /// <summary>
    /// Constructor for expected asserion fail with custom message text and who knows what associated data
    /// </summary>
    public HAssertionFailedException(Exception innerException, Object associatedData)
      : base(message: null, innerException, associatedData)
    {}


    /// <summary>
    /// Constructor for expected asserion fail
    /// </summary>
    /// <param name="message">Message text describing what is fallen in</param>
    /// <param name="innerException">Exception that has been the causer of throwing</param>
    /// <param name="associatedData">Any data provided by the developer for associated some details</param>
    public HAssertionFailedException(String message, Exception innerException, Object associatedData)
      : base(message, innerException, associatedData)
    {}
    #endregion


    protected HAssertionFailedException(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {}
  }
}
