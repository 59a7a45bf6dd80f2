/*
 * Temporarily switches the current thread's formatting culture, to invariant when null is passed,
 * and restores the saved one on Dispose; both steps use CurrentThread, so dispose on the
 * constructing thread.
 */
using System;
using System.Globalization;
namespace CommonHelpers
{
    internal class HWithCulture:IDisposable
    {
        public HWithCulture([HOptional] CultureInfo culture)
        {
            _Culture_ = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = culture ?? CultureInfo.InvariantCulture;
        }
        #region IDisposable's
        void IDisposable.Dispose() { System.Threading.Thread.CurrentThread.CurrentCulture = _Culture_; }
        #endregion
        #region Privates
        CultureInfo _Culture_;
        #endregion
    }
}
