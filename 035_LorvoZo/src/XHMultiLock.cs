/*
 * Holds XHMonitor on an array of objects for the lifetime of an XHDisposable: the constructor
 * enters it, and OnDispose exits using the same stored array.
 */
namespace LorvoZo
{
    [XHSyncOnlyDisposable]
    public class XHMultiLock : XHDisposable
    {
        private object[] _Objects_;

        public XHMultiLock(params object[] objects)
         : base()
        {
            XHArgChecking.VerifyNotNulls(objects);

            XHMonitor.Enter(_Objects_ = objects);

            ValidateDisposable();
        }

        protected override void OnDispose(bool synchronous)
        {
            XHMonitor.Exit(_Objects_);
        }

        static XHMultiLock()
        {
            LorvoZo_Core.Access();
        }
    }
}
