/*
 * Wraps an OS handle so that disposal closes it, either with a caller-supplied callback or with
 * Win32 CloseHandle. Each wrapper belongs to one of two categories, chosen by
 * isOfInvalidHandleValueCategory: zero marks no handle when the flag is false, and -1 marks it
 * when the flag is true. That flag decides which value the constructor rejects and which value
 * Invalidate and disposal write back. The void* overloads only cast and forward to the IntPtr
 * constructors.
 */
using System;

namespace CommonHelpers
{
    public class HDisposableHandle : HDisposable
    {
        /// <summary>
        /// Holds the live handle until Invalidate or OnDispose overwrites it with the category's
        /// sentinel.
        /// </summary>
        private IntPtr _Handle_;

        private bool _IsOfInvalidHandleValueCategory_;

        private HCloseHandleCallback _CloseHandleCallback_;

        static HDisposableHandle() => CommonHelpers_PAccess.Access();

        public HDisposableHandle(IntPtr handle) : this(handle, false) { }

        public HDisposableHandle(IntPtr handle, bool isOfInvalidHandleValueCategory) : this(handle, isOfInvalidHandleValueCategory, null) { }

        public HDisposableHandle(IntPtr handle, [HOptional] HCloseHandleCallback closeHandleCallback) : this(handle, false, closeHandleCallback) { }

        public HDisposableHandle(IntPtr handle, bool isOfInvalidHandleValueCategory, [HOptional] HCloseHandleCallback closeHandleCallback)
        {
            // Rejects the category's sentinel with ArgumentException, for example IntPtr.Zero when
            // the flag is false. The other sentinel is accepted.
            HHandle.SimpleVerification(handle, isOfInvalidHandleValueCategory);

            _Handle_ = handle;
            _IsOfInvalidHandleValueCategory_ = isOfInvalidHandleValueCategory;
            _CloseHandleCallback_ = closeHandleCallback;
            ValidateDisposable();
        }

        public static implicit operator IntPtr(HDisposableHandle dh)
        {
            HArgChecking.VerifyNotNull(dh);
            // A null wrapper throws. An invalidated wrapper yields the sentinel instead of a stale
            // value.
            return dh.IsInvalid ? HHandle.GetNullOrInvalidValue(dh._IsOfInvalidHandleValueCategory_) : dh._Handle_;
        }

        public IntPtr Value { get { VerifyValidDisposable(); return _Handle_; } }

        public bool IsOfInvalidHandleValueCategory { get { VerifyValidDisposable(); return _IsOfInvalidHandleValueCategory_; } }

        public HCloseHandleCallback CloseHandleCallback { get { VerifyValidDisposable(); return _CloseHandleCallback_; } }

        /// <summary>
        /// Only this category's sentinel counts as invalid, so with the flag false, -1 is treated
        /// as a real handle.
        /// </summary>
        public bool IsInvalid => HHandle.IsInvalid(Value, IsOfInvalidHandleValueCategory);

        public bool Invalidate()
        {
            // A handle that is already a sentinel returns false. Otherwise the handle is dropped
            // without being closed, and a later dispose finds only the sentinel and closes
            // nothing.
            if (IsInvalid) return false;
            _Handle_ = HHandle.GetNullOrInvalidValue(IsOfInvalidHandleValueCategory);
            return true;
        }

        /// <summary>
        /// The field is reset to the sentinel before closing, so a second dispose sees the sentinel
        /// and closes nothing.
        /// </summary>
        protected override void OnDispose(bool synchronous) => HHandle.ResetAndClose(ref _Handle_, _IsOfInvalidHandleValueCategory_, _CloseHandleCallback_);

        #region HDisposableHandle_Overloads

        public unsafe HDisposableHandle(void* handle) : this((IntPtr)handle) { }

        public unsafe HDisposableHandle(void* handle, bool isOfInvalidHandleValueCategory) : this((IntPtr)handle, isOfInvalidHandleValueCategory) { }

        public unsafe HDisposableHandle(void* handle, [HOptional] HCloseHandleCallback closeHandleCallback) : this((IntPtr)handle, closeHandleCallback) { }

        public unsafe HDisposableHandle(void* handle, bool isOfInvalidHandleValueCategory, [HOptional] HCloseHandleCallback closeHandleCallback) : this((IntPtr)handle, isOfInvalidHandleValueCategory, closeHandleCallback) { }

        public static unsafe implicit operator void*(HDisposableHandle dh) => ((IntPtr)dh).ToPointer();

        #endregion
    }
}
