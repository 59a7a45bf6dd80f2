using System;
using System.Windows.Forms;
using CommonHelpers;

namespace WFX
{
    /// <summary>
    /// A form that can be blocked for close: while blocked, the close item of its system menu is disabled
    /// and a close asked for by the user is cancelled.
    /// </summary>
    public class Form : System.Windows.Forms.Form
    {
        private bool _IsBlockedForClose_;

        static Form()
        {
            WFX_Library.Access();
        }

        /// <summary>
        /// Set by Application.EnableInputAndClosability; the busy state leaves the close item of a blocked
        /// form alone, and unblocking a form while the application is busy keeps the item disabled when
        /// Application.DisableAllFormsClosabilityWhenBusy is set.
        /// </summary>
        public bool IsBlockedForClose
        {
            get { return _IsBlockedForClose_; }
            set
            {
                _IsBlockedForClose_ = value;
                if (IsHandleCreated) UpdateSystemMenuCloseItem();
            }
        }

        /// <summary>
        /// Enables or disables (grays) the close item of the form's system menu. Returns false when the form
        /// has no system menu or the menu has no close item.
        /// </summary>
        public static bool EnableSystemMenuCloseItem(System.Windows.Forms.Form form, bool enable)
        {
            HArgChecking.VerifyNotNull(form);

            IntPtr menu = Win32.GetSystemMenu(form.Handle, false);
            return menu != IntPtr.Zero &&
                   Win32.EnableMenuItem(menu, Win32.SC_CLOSE, Win32.MF_BYCOMMAND | (enable ? Win32.MF_ENABLED : Win32.MF_GRAYED)) != uint.MaxValue;
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // A new window gets a fresh system menu, so a state set before the handle existed is applied now.
            if (IsBlockedForClose || Application.IsBusy && Application.DisableAllFormsClosabilityWhenBusy)
                UpdateSystemMenuCloseItem();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (IsBlockedForClose && e.CloseReason == CloseReason.UserClosing) e.Cancel = true;
            base.OnFormClosing(e);
        }

        private void UpdateSystemMenuCloseItem()
        {
            EnableSystemMenuCloseItem(this, !IsBlockedForClose && !(Application.IsBusy && Application.DisableAllFormsClosabilityWhenBusy));
        }
    }
}
