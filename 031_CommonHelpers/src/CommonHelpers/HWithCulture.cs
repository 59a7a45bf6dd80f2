using System;
using System.Threading;
using System.Globalization;


namespace CommonHelpers
{
// Обеспечивает реализацию инструментария культурного контекста в стиле IDisposable для создания конструкций типа
// using (new HWithCulture(culture)) ...;
internal class HWithCulture : IDisposable
{
  /// <summary>
  /// Saves the thread's culture before replacing it; a null argument selects the invariant culture.
  /// </summary>
  public HWithCulture([HOptional] CultureInfo culture)
      { _Culture_ = Thread.CurrentThread.CurrentCulture; Thread.CurrentThread.CurrentCulture = culture ?? CultureInfo.InvariantCulture; }


  /// <summary>
  /// Restores CurrentCulture only and never touches CurrentUICulture.
  /// </summary>
  void IDisposable.Dispose()
    { Thread.CurrentThread.CurrentCulture = _Culture_; }

    private CultureInfo _Culture_;
}

}
