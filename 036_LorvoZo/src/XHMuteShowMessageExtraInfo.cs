/*
 * Message extra info whose sound is XHSounds.None. It passes None explicitly because the base
 * class replaces a null sound with XHSounds.Default.
 */
using System;
using System.Windows;


namespace LorvoZo
{


  public class XHMuteShowMessageExtraInfo : XHShowMessageExtraInfo
  {
    public XHMuteShowMessageExtraInfo()
      : this(null)
    {
    }


    public XHMuteShowMessageExtraInfo([XHOptional] Object data)
      : this(data, MessageBoxOptions.None)
    {
    }


    public XHMuteShowMessageExtraInfo(MessageBoxOptions options)
      : this(null, options)
    {
    }


    public XHMuteShowMessageExtraInfo([XHOptional] Object data, [XHOptional] MessageBoxOptions options)
      : base(data, XHSounds.None, options)
    {
    }
  }


}
