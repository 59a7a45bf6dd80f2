using CommonHelpers;
using Microsoft.AspNetCore.Mvc;

namespace MyFlat
{
    /// <summary>Base custom controller class.</summary>
    public abstract class XControllerBase: Controller
    {
        #region Public and override methods.

        /// <summary>Custom authorization checking on prepare stage: no user session checking.</summary>
        [HAsyncStatic]
        [HThreadStatic(isStatic: false, isInstance: true)]
        protected virtual void OnPrepareContext()
        {
        }

       
        #endregion

       #region Nested types.

        /// <summary>
        /// Holds the current action name and method name or signature together. Both fields are
        /// readonly, so they can be assigned only in a field initializer or constructor of this
        /// class.
        /// </summary>
        private class CurrentInfo
        {
            /// <summary>Current action's name.</summary>
            public readonly string ActionName;

            /// <summary>Current method name or signature.</summary>
            public readonly string MethodNameOrSignature;
        }

        #endregion
    }
}
