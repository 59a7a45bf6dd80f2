/*
 * Builds message-box extra info that carries no sound choice of its own. Every constructor chains
 * to the two-argument one, which always passes HSounds.None to the base.
 */
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Media.Animation;
using System.Windows.Controls;

using CommonHelpers;

namespace UserWin
{
    public class UXMuteShowMessageExtraInfo : UXShowMessageExtraInfo
    {
        public UXMuteShowMessageExtraInfo()
            : this(null)
        {
        }
        /// <summary>
        /// Omitted options become MessageBoxOptions.None and omitted data becomes null.
        /// </summary>
        public UXMuteShowMessageExtraInfo([HOptional] object data)
            : this(data, MessageBoxOptions.None)
        {
        }
        public UXMuteShowMessageExtraInfo(MessageBoxOptions options)
            : this(null, options)
        {
        }
        public UXMuteShowMessageExtraInfo([HOptional] object data, [HOptional] MessageBoxOptions options)
            : base(data, HSounds.None, options)
        {
        }
    }
}
