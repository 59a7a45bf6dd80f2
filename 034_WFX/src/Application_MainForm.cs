using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CommonHelpers;

namespace WFX
{
    partial class Application
    {
        /// <summary>
        /// Volatile so reads from other threads see the latest value; it gives no atomicity for
        /// compound updates.
        /// </summary>
        private static volatile string _Title_;
        private static volatile bool _IsBusy_ = false;
        private static volatile bool _IsClosing_ = false;
        /// <summary>
        /// One shared filter instance, so PrepareToRun can remove and re-add the same object
        /// without piling up duplicates.
        /// </summary>
        private readonly static AppMessageFilter _AppMessageFilter_ = new AppMessageFilter();
        private static volatile System.Windows.Forms.Form _MainForm_;
        private static volatile IWin32Window _AnchorWindow_;
        /// <summary>
        /// Independent of busy state; IsBlockedForInput combines this with IsBusy and
        /// IgnoreInputWhenBusy.
        /// </summary>
        private static volatile bool _IgnoreInput_;
        private static volatile bool _IgnoreInputWhenBusy_ = true;
        private static volatile bool _DisableAllFormsClosabilityWhenBusy_ = true;


        /// <summary>
        /// Ensures WFX_Library.Access runs before any member of this class is used.
        /// </summary>
        static Application()
        {
            WFX_Library.Access();
        }


        #region MainForm.

        /// <summary>
        /// The property gets the application's main form; throws an exception if the main form isn't specified.
        /// </summary>
        [HNotNull]
        public static System.Windows.Forms.Form MainForm
        {
            // Reads the field once into a local so a concurrent SpecifyMainForm cannot turn it
            // null between check and return.
            get 
            {
                System.Windows.Forms.Form form = _MainForm_;
                if (form == null) throw new InvalidOperationException("Application's main form was not specified.");
                return form;
            }
        }

        /// <summary>
        /// The property indicates if the application's main form has been specified or not.
        /// </summary>
        public static bool IsMainFormSpecified
        {
            // Uses GetMainForm rather than MainForm so this never throws when no form was
            // specified.
            get { return GetMainForm() != null; }
        }

        /// <summary>
        /// The property returns an array of the application's open forms.
        /// </summary>
        [HMainThreadOnly]
        public static System.Windows.Forms.Form[] OpenFormsArray
        {
            // Copies the open forms into a new array, so callers can close forms while iterating
            // without altering the collection under them.
            get 
            {
                List<System.Windows.Forms.Form> openForms = new List<System.Windows.Forms.Form>();
                
                ProcessOpenForms((form) =>
                    {
                        openForms.Add(form);
                    });
		
                return openForms.ToArray();
            }
        }

        /// <summary>
        /// The property returns <i>true</i> if input messages are to be ignored; otherwise it returns <i>false</i>.
        /// </summary>
        [HMainThreadOnly]
        public static bool IsBlockedForInput
        {
            // Example: IgnoreInput false, IsBusy true, IgnoreInputWhenBusy true gives true;
            // setting IgnoreInputWhenBusy false gives false.
            get { return (IgnoreInput || (IsBusy && IgnoreInputWhenBusy)); }
        }

        /// <summary>
        /// The property gets or sets the <i>anchor window</i>, which is used
        /// as the reference point for centering messages and other UI elements.
        /// </summary>
        /// <see cref="P:CommonHelpers.Application.MainForm"/>
        public static IWin32Window AnchorWindow
        {
            get { return _AnchorWindow_; }
            set { _AnchorWindow_ = value; }
        }

        /// <summary>
        /// The property affects the state of open forms with the status <b>IsBlockedForInput</b> set to true.
        /// </summary>
        /// <remarks>Disabling input with this property in no way affects the thread in which the application 
        /// is running and the application objects; using this property doesn't affect existing forms' 
        /// properties.</remarks>
        public static bool IgnoreInput
        {
            get { return _IgnoreInput_; }
            set { _IgnoreInput_ = value; }
        }

        /// <summary>
        /// The property indicates if input is to be ignored in any open form while the application is busy;
        /// true by default.
        /// </summary>
        /// <see cref="P:System.Windows.Forms.Form.ManageBlocking"/>
        /// <see cref="P:System.Windows.Forms.Form.CancelClosingWhenBlocked"/>
        public static bool IgnoreInputWhenBusy
        {
            get { return _IgnoreInputWhenBusy_; }
            set { _IgnoreInputWhenBusy_ = value; }
        }

        /// <summary>
        /// The property indicates if the closing items of the open forms' system menus are to be disabled 
        /// while the application is busy; true by default.
        /// </summary>
        /// <see cref="P:System.Windows.Forms.Form.ManageBlocking"/>
        /// <see cref="P:System.Windows.Forms.Form.CancelClosingWhenBlocked"/>
        public static bool DisableAllFormsClosabilityWhenBusy
        {
            get { return _DisableAllFormsClosabilityWhenBusy_; }
            set { _DisableAllFormsClosabilityWhenBusy_ = value; }
        }

        #endregion MainForm.


        #region Public methods.

        /// <summary>
        /// Ocurs when a form is activated.
        /// </summary>
        public static event Action<System.Windows.Forms.Form> FormActivated;

        /// <summary>
        /// Returns the application's main form, or null if the main form hasn't been specified.
        /// </summary>
        public static System.Windows.Forms.Form GetMainForm()
        {
            return _MainForm_;
        }

        /// <summary>
        /// Sets the applications main form; returns the applications main form, or null if the main form 
        /// hasn't been specified.
        /// </summary>
        public static System.Windows.Forms.Form SpecifyMainForm([HOptional] System.Windows.Forms.Form value)
        {
            // Returns the value just assigned, which may be null and so clear the main form.
            return _MainForm_ = value;
        }

        /// <summary>
        /// Updates all the application's open forms.
        /// </summary>
        [HMainThreadOnly]
        public static void UpdateOpenForms()
        {
            ProcessOpenForms((form) =>
                {
                    form.Update();
                });
        }

        /// <summary>
        /// Can be used by forms to raise the <b>FormActivated</b> event on the main UI thread.
        /// </summary>
        [HMainThreadOnly]
        public static void RaiseFormActivated(System.Windows.Forms.Form form)
        {
            // Null checks come before the thread check, so a null form throws even off the main
            // thread.
            HArgChecking.VerifyNotNull(form);
            HProgram.VerifyInMainThread();

            if (FormActivated != null) FormActivated(form);
        }

        /// <summary>
        /// Calling this method is equivalent to calling
        /// <b>this.EnableInputAndClosability(true)</b>
        /// </summary>
        public static void EnableInputAndClosability()
        {
            EnableInputAndClosability(true);
        }

        /// <summary>
        /// Enables or disables forms' input and closing; "busy" indication and other forms' properties and methods are
        /// not affected by a call to this method, and therefore once the method were called with the `enable` 
        /// parameter of <b>value false</b>, the application would stay in this state until further actions 
        /// were performed. Parameter `enable` set to <b>value true</b> cancels the effect of the same method called
        /// with the parameter of <b>value false</b>.
        /// </summary>
        public static void EnableInputAndClosability(bool enable)
        {
            // Input is set before forms are changed; non-WFX forms are left alone, since only Form
            // instances have IsBlockedForClose.
            IgnoreInput = !enable;

            ProcessOpenForms((form) =>
                {
                    // Does not touch IsBusy, so the busy-driven close-menu state stays as it was.
                    if (form is Form) ((Form)form).IsBlockedForClose = !enable;
                });
        }

        /// <summary>
        /// Calling this method is equivalent to calling
        /// <b>this.EnableInputAndClosability(false)</b>
        /// </summary>
        public static void DisableInputAndClosability()
        {
            EnableInputAndClosability(false);
        }

        #endregion Methods.
    }
}
