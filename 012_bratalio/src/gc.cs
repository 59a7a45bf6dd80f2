using System;

namespace bratalio
{
	#region gc
	/// <summary>
	/// Расширения для <see cref="GC"/>.
	/// </summary>
	public static class gc
	{
		/// <summary>
		/// Выполнить полную сборку мусора и <c>дождаться</c> завершения всех нужных финализаторов.
		/// </summary>
		public static void CollectAndWait()
		{
			// Collection and finalization are repeated because finalizers can release objects that
			// only become collectable in a later pass.
			for( int i = 0; i != 4; ++i ) {
				GC.Collect();
				GC.WaitForPendingFinalizers();
			}
		}
	}
	#endregion
}
