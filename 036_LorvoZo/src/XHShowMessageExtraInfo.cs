/*
 * Bundle of options for showing a message: an arbitrary data object, a sound and
 * MessageBoxOptions, exposed through read-only public properties. Every constructor chains into
 * the three-argument one, which replaces a null sound with XHSounds.Default. ProvideWithException
 * attaches an exception, supplying an error-sound instance when none is given.
 */
using System;
using System.Windows;
using System.Windows.Controls;


namespace LorvoZo
{
  public class XHShowMessageExtraInfo
  {
    private Object _Data_;
    private XHSound _Sound_;
    private MessageBoxOptions _Options_;


    public XHSound Sound
    {
      get { return _Sound_; }
    }


    public Object Data
    {
      get { return _Data_; }
    }


    public MessageBoxOptions Options
    {
      get { return _Options_; }
    }


    /// <summary>
    /// The cast selects the sound overload, because a bare null would fit several one-argument
    /// constructors.
    /// </summary>
    public XHShowMessageExtraInfo()
      : this((XHSound) null)
    {
    }


    public XHShowMessageExtraInfo([XHOptional] Object data)
      : this(data, null)
    {
    }


    public XHShowMessageExtraInfo([XHOptional] Object data, [XHOptional] XHSound sound)
      : this(data, sound, MessageBoxOptions.None)
    {
    }


    public XHShowMessageExtraInfo([XHOptional] XHSound sound)
      : this(sound, MessageBoxOptions.None)
    {
    }


    public XHShowMessageExtraInfo([XHOptional] XHSound sound, MessageBoxOptions options)
      : this(null, sound, options)
    {
    }


    public XHShowMessageExtraInfo([XHOptional] MessageBoxOptions options)
      : this(null, options)
    {
    }


    public XHShowMessageExtraInfo([XHOptional] Object data, MessageBoxOptions options)
      : this(data, null, options)
    {
    }


    public XHShowMessageExtraInfo([XHOptional] Object data, [XHOptional] XHSound sound, MessageBoxOptions options)
    {
      _Data_ = data;
      _Sound_ = sound ?? XHSounds.Default;
      _Options_ = options;
    }


    internal Exception Exception { get; set; }
    internal static XHShowMessageExtraInfo ProvideWithException([XHOptional] XHShowMessageExtraInfo extraInfo, Exception exception)
    {
      XHArgChecking.VerifyNotNull(exception);

      // A caller's instance is changed in place and returned; only a null argument produces a new
      // instance, which uses XHSounds.Error.
      if (extraInfo == null)
        extraInfo = new XHShowMessageExtraInfo(XHSounds.Error);

      extraInfo.Exception = exception;

      return extraInfo;
    }
  }


}
