/*
 * Supplies the horizontal alignment for busy overlays: Stretch when
 * UXDesignHelpers.UseActualStyles is set, otherwise Left, reread on every get.
 */
namespace UserWin {
	using System.Windows;
	using System.Windows.Markup;
	using CommonHelpers;

	public static class UXBusyOverlayHelpers {
		public static HorizontalAlignment HorizontalAlignment {
			get {
				return UXDesignHelpers.UseActualStyles ? HorizontalAlignment.Stretch : HorizontalAlignment.Left;
			}
		}

		static UXBusyOverlayHelpers () {
			UserWin_Library.Access();
		}
	} // end of class UXBusyOverlayHelpers

} // end of namespace UserWin
