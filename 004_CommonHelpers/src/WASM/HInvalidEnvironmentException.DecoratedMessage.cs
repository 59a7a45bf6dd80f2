namespace CommonHelpers.WASM
{
  public partial class HInvalidEnvironmentException
  {
    /// <summary>
    /// A message set after construction (e.g. taken from the error that caused this one); when
    /// set, it is the Message of the exception.
    /// </summary>
    public string DecoratedMessage { get; set; }

    public override string Message { get { return DecoratedMessage ?? base.Message; } }
  }
}
