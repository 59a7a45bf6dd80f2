/*
 * Disposable scope that switches to the wait cursor on construction and can restore the saved
 * cursor on disposal; every member requires the main thread.
 */
using System.Windows;
using System.Windows.Input;


namespace LorvoZo
{


  [XHSyncOnlyDisposable]
  public class XHWaitCursor : XHDisposable
  {
    static XHWaitCursor()
    {
      LorvoZo_Windows.Access();
    }


    private bool _IsValid_;
    private readonly Cursor _SavedCursor_;


    public bool IsValid
    {
      get
      {
        XHProgram.VerifyInMainThread();

        return _IsValid_;
      }

      set
      {
        XHProgram.VerifyInMainThread();

        _IsValid_ = value;
      }
    }


    public XHWaitCursor([XHOptional] bool? isValid = null)
    {
      XHProgram.VerifyInMainThread();

      _SavedCursor_ = XHCursor.SetWait();
      // The wait cursor is set regardless. IsValid, false by default while XHAppWaiting is active,
      // only decides whether OnDispose restores the saved cursor.
      IsValid = isValid ?? !XHAppWaiting.IsActive;

      ValidateDisposable();
    }


    protected override void OnDispose(bool synchronous)
    {
      if (IsValid)
        XHCursor.Reset(_SavedCursor_);
    }
  }


}
