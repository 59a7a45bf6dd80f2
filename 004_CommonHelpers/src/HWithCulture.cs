/*
 * Sets the current thread's culture for the lifetime of a disposable scope, using the invariant
 * culture when given null, and restores the saved culture on disposal; OnDispose writes to
 * whichever thread disposes, so disposal belongs on the creating thread.
 */
using System.Globalization;
using System.Threading;

namespace CommonHelpers
{
    #region Class HWithCulture

    [HSyncOnlyDisposable]
    public class HWithCulture : HDisposable
    {
        #region {}

        private CultureInfo _Culture_;

        #endregion

        #region Constructors, destructors

        public HWithCulture([HOptional] CultureInfo culture)
        {
            _Culture_ = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = culture ?? CultureInfo.InvariantCulture;
            ValidateDisposable();
        }

        protected override void OnDispose(bool synchronous) => Thread.CurrentThread.CurrentCulture = _Culture_;

        #endregion
    }

    #endregion
}
