/*
 * Maps a busy flag to overlay visibility for WPF bindings: true shows the overlay, false collapses
 * it so it takes no layout space. The static IsBusyValueAsVisibility holds that rule and can also
 * be called outside bindings.
 */
namespace UserWin {
	using System;
	using System.Globalization;
	using System.Windows;
	using System.Windows.Data;
	using CommonHelpers;

	[ValueConversion(typeof(bool), typeof(System.Windows.Visibility))]
	public class UXBusyToOverlayVisibilityConverter : IValueConverter {
		public Object Convert ( Object value, Type targerType, Object parameter, CultureInfo culture ) {
			// The unboxing cast throws if value is null or not a Boolean.
			return IsBusyValueAsVisibility((Boolean) value);
		} // end of Convert(...)::Object

		public Object ConvertBack ( Object value, Type targetType, Object parameter, CultureInfo culture ) {
			throw new NotSupportedException();
		} // end of ConvertBack(...)::Object

		public static Visibility IsBusyValueAsVisibility ( Boolean value ) {
			return value ? Visibility.Visible : Visibility.Collapsed;
		} // end of IsBusyValueAsVisibility(...)::Visibility

		static UXBusyToOverlayVisibilityConverter () {
			UserWin_Library.Access();
		}
	} // end of class UXBusyToOverlayVisibilityConverter

} // end of namespace UserWin
