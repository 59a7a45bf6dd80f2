using System;
using System.Windows.Forms;
using CommonHelpers;
using System.Security.Permissions;

namespace WFX
{
    /// <summary>
    /// Provides  various constants applying to the <b>AnchorStyles</b> class.
    /// </summary>
    public static class AnchorStyles
    {
        /// <summary>
        /// A constant that combines the <i>top</i>, <i>bottom</i>, <i>left</i>, and <i>right</i> 
        /// values of the <b>AnchorStyles</b> class.
        /// </summary>
        public const System.Windows.Forms.AnchorStyles LTRB = 
            System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom |
            System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;

        /// <summary>
        /// Touching any member of this class runs the static constructor first, which calls
        /// WFX_Library.Access before the constant is used from code in this library.
        /// </summary>
        static AnchorStyles()
        {
            WFX_Library.Access();
        }
    }

    #region Application.

    /// <summary>
    /// A static class permitting the management of the application.
    /// </summary>
    /// <remarks>This is a static class.</remarks>
    /// <see cref="T:System.Windows.Forms.Application"/>
    public static partial class Application
    {
        /// <summary>
        /// Ocurs when the status of the <b>IsBusy</b> property changes.
        /// </summary>
        public static event Action IsBusyChangedHandler;

        /// <summary>
        /// Ocurs when the status of the <b>IsBusy</b> property changes.
        /// </summary>
        public static event ApplicationBusyStateChangedCallback BusyStateChangedHandler;

        /// <summary>
        /// The property gets the application's title.
        /// </summary>
        public static string Title
        {
            // Falls back to HProgram.SimpleName whenever no title was specified or it was reset to
            // null.
            get { return _Title_ ?? HProgram.SimpleName; }
        }

        /// <summary>
        /// The property gets the explicitly specified application's title, or null if none has been specified.
        /// </summary>
        public static string TitleSpecification
        {
            get { return _Title_; }
        }
        /// <summary>
        /// Passing null clears the explicit title, so Title goes back to the fallback name.
        /// </summary>
        public static void SpecifyTitle([HOptional] string value)
        {
            _Title_ = value;
        }

        /// <summary>
        /// The property is intended to be used whenever the application (actually, the thread running the 
        /// application, or its message loop) is busy and doesn't allow processing of other commands/interaction.
        /// </summary>
        /// <remarks>
        /// If <b>DisableAllFormsClosabilityWhenBusy</b> is set to <i>true</i>, then the forms' ability to close 
        /// is disabled by disabling the corresponding item in the system's context menu of each open form 
        /// that isn't blocked for close.
        /// </remarks>
        /// <see cref="F:CommonHelpers.Application.DisableAllFormsClosabilityWhenBusy"/>
        /// <see cref="P:CommonHelpers.Application.IsBlockedForInput"/>
        /// <see cref="P:System.Windows.Forms.Form.IsBlockedForClose"/>
        [HSetInMainThreadOnly]
        public static bool IsBusy
        {
            get { return _IsBusy_; }
            set
            {
                // Throws when called off the main thread, because the handlers below touch forms
                // and system menus.
                HProgram.VerifyInMainThread();

                // Events fire only on an actual change; setting the same value twice raises
                // nothing.
                bool changed = (value != _IsBusy_);
                _IsBusy_ = value;

                if (changed)
                {
                    if (IsBusyChangedHandler != null) IsBusyChangedHandler();
                    // False here means a real busy change, so form close items are updated, not
                    // just a suspension notice.
                    BusyStateChanged_Handler(false);
                }
            }
        }

        /// <summary>
        /// The property returns <i>true</i> if the application is closing; otherwise it returns <i>false</i>.
        /// </summary>
        public static bool IsClosing
        {
            get { return _IsClosing_; }
            set { _IsClosing_ = value; }
        }


        /// <param name="isSuspensionOnlyChange">Reserved for internal purposes.</param>
        /// <exclude></exclude>
        /// <remarks>Not intended for end-use.</remarks>
        [HMainThreadOnly]
        internal static void BusyStateChanged_Handler(bool isSuspensionOnlyChange)
        {
            HProgram.VerifyInMainThread();

            // The flag is checked again inside the loop; a handler run during the loop can turn it
            // off and stop further menu changes.
            if (!isSuspensionOnlyChange && DisableAllFormsClosabilityWhenBusy)
                foreach (System.Windows.Forms.Form form in System.Windows.Forms.Application.OpenForms)
                {
                    var wfxForm = form as Form;
                    // Forms already blocked for close keep their close item disabled; plain
                    // Windows Forms forms (cast gives null) are always updated.
                    if (DisableAllFormsClosabilityWhenBusy && (wfxForm == null || !wfxForm.IsBlockedForClose))
                        Form.EnableSystemMenuCloseItem(form, !IsBusy);
                }

            // Raised even when only suspension changed, so listeners see both kinds of update.
            if (BusyStateChangedHandler != null)
                BusyStateChangedHandler(isSuspensionOnlyChange);
        }
    }

    #endregion Application.

    #region AppMessageFilter.

    /// <summary>
    /// Adding message filters calls unmanaged code, hence the link demand on callers.
    /// </summary>
    [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
    class AppMessageFilter : System.Windows.Forms.IMessageFilter
    {
        internal static bool FilterTimerMessage = false;

        public bool PreFilterMessage(ref Message m)
        {
            // checked makes a negative message id throw instead of wrapping into a large unsigned
            // value.
            uint message = checked((uint)m.Msg);

            // Input is swallowed only while blocked; timer messages are dropped independently,
            // whatever the blocked state.
            if (Application.IsBlockedForInput && 
                (Input.IsInputMessage(message))) // returning true prevents the message from being delivered further.
                return true;

            else if ((message == Win32_Constants.WM_TIMER && FilterTimerMessage)) 
                return true;

            else
                return false; // let other filters process the message and, eventually, the WinProc.
        }
    }

    #endregion AppMessageFilter.
}
