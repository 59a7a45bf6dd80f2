namespace LorvoZo
{
  /// <summary>
  /// The application's sounds and their beep sequences.
  /// </summary>
  public static class XHSounds
  {
    public static readonly XHSound None;
    public static readonly XHSound Default;

    public static readonly XHSound Success;
    public static readonly XHSound Information;
    public static readonly XHSound Error;
    public static readonly XHSound Failure;
    public static readonly XHSound Warning;
    public static readonly XHSound Exclamation;
    public static readonly XHSound Question;
    public static readonly XHSound Disabled;

    /// <summary>
    /// Pairs of relative frequency and relative duration (XHBeeper's format), one array per sound
    /// in the order of _Sounds_. None and Default have none: they stay silent.
    /// </summary>
    static readonly XHSound[] _Sounds_;
    static readonly double[][] _BeepsLayouts_;

    static XHSounds()
    {
      None = new XHSound();
      Default = new XHSound();

      Success = new XHSound();
      Information = new XHSound();
      Error = new XHSound();
      Failure = new XHSound();
      Warning = new XHSound();
      Exclamation = new XHSound();
      Question = new XHSound();
      Disabled = new XHSound();

      LorvoZo_Windows.Access();

      // At the beeper's base values (440 Hz, 100 ms), Success plays 440 Hz for 100 ms and then
      // 880 Hz for 100 ms.
      _Sounds_ = new[] { Success, Information, Error, Failure, Warning, Exclamation, Question, Disabled };
      _BeepsLayouts_ = new[]
      {
        new double[] { 1, 1, 2, 1 },
        new double[] { 1, 1 },
        new double[] { 2, 2 },
        new double[] { 2, 2 },
        new double[] { 1, 1 },
        new double[] { 1, 1 },
        new double[] { 1, 1 },
        new double[] { 2, 1 },
      };
    }

    /// <summary>
    /// Null for a sound that has no beep sequence.
    /// </summary>
    internal static double[] GetBeepsLayout( XHSound sound )
    {
      int i = System.Array.IndexOf( _Sounds_, sound );
      return i < 0 ? null : _BeepsLayouts_[i];
    }
  }
}
