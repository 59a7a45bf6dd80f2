/*
 * Carries the optional data, sound and MessageBox options that go with a shown message; these are
 * set once by the constructors and then only read. The overloads fill each omitted part with null
 * or MessageBoxOptions.None and all funnel into the three-argument constructor. An internal
 * Exception property is attached later by ProvideWithException, which creates an error-sound
 * instance when the caller supplies none.
 */
using System;
using System.Windows;

using CommonHelpers;

namespace UserWin
{
    public class UXShowMessageExtraInfo
    {
        object _Data_;
        HSound _Sound_;
        MessageBoxOptions _Options_;

        public HSound Sound { get { return _Sound_; } }

        public object Data { get { return _Data_; } }

        public MessageBoxOptions Options { get { return _Options_; } }

        /// <summary>
        /// The cast selects the HSound overload explicitly for the null argument.
        /// </summary>
        public UXShowMessageExtraInfo()
            : this((HSound)null)
        {
        }
        public UXShowMessageExtraInfo([HOptional] object data)
            : this(data, (HSound)null)
        {
        }
        public UXShowMessageExtraInfo([HOptional] object data, [HOptional] HSound sound)
            : this(data, sound, MessageBoxOptions.None)
        {
        }
        public UXShowMessageExtraInfo([HOptional] HSound sound)
            : this(sound, MessageBoxOptions.None)
        {
        }
        public UXShowMessageExtraInfo([HOptional] HSound sound, MessageBoxOptions options)
            : this(null, sound, options)
        {
        }
        public UXShowMessageExtraInfo([HOptional] MessageBoxOptions options)
            : this((HSound)null, options)
        {
        }
        public UXShowMessageExtraInfo([HOptional] object data, MessageBoxOptions options)
            : this(data, null, options)
        {
        }
        public UXShowMessageExtraInfo([HOptional] object data, [HOptional] HSound sound, MessageBoxOptions options)
        {
            _Data_ = data;
            // Any overload that omits the sound ends here with null, so the sound falls back to
            // HSounds.Default.
            _Sound_ = sound ?? HSounds.Default;
            _Options_ = options;
        }

        // internal
        internal Exception Exception { get; set; }
        /// <summary>
        /// A supplied instance is changed in place rather than copied, so an instance shared
        /// between calls keeps only the last exception set on it.
        /// </summary>
        internal static UXShowMessageExtraInfo ProvideWithException([HOptional] UXShowMessageExtraInfo extraInfo, Exception e)
        {
            HArgChecking.VerifyNotNull(e);

            if (extraInfo == null)
                extraInfo = new UXShowMessageExtraInfo(HSounds.Error);

            extraInfo.Exception = e;
            return extraInfo;
        }
    };
}
