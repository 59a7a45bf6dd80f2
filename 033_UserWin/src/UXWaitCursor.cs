/*
 * Shows the wait cursor for the lifetime of an instance. The constructor sets it and keeps the
 * cursor it replaced, and disposal restores that cursor only while IsValid is true. Every member
 * checks that it runs on the main thread.
 */
using System.Windows;
using System.Windows.Input;

using CommonHelpers;

namespace UserWin
{
    [HSyncOnlyDisposable]
    public class UXWaitCursor : HDisposable
    {
        bool _IsValid_;

        Cursor _SavedCursor_;

        static UXWaitCursor()
        {
            UserWin_Library.Access();
        }

        public bool IsValid
        {
            get
            {
                HProgram.VerifyInMainThread();
                return _IsValid_;
            }
            set
            {
                HProgram.VerifyInMainThread();
                _IsValid_ = value;
            }
        }

        public UXWaitCursor([HOptional] bool? isValid = null)
        {
            HProgram.VerifyInMainThread();

            _SavedCursor_ = UXCursor.SetWait();

            // Without an explicit flag, the instance starts invalid when UXAppWaiting.IsActive is
            // true at construction, so its disposal will not restore the saved cursor.
            IsValid = isValid ?? !UXAppWaiting.IsActive;

            ValidateDisposable();
        }

        // ---- HDisposable Members ----

        protected override void OnDispose(bool synchronous)
        {
            // Setting IsValid to false before disposal leaves the wait cursor in place.
            if (IsValid)
                UXCursor.Reset(_SavedCursor_);
        }
    }
}
