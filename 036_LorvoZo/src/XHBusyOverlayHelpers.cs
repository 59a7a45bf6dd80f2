/*
 * Gives busy overlays a horizontal alignment: Stretch when XHDesignHelpers.UseActualStyles is
 * true, Left otherwise.
 */
using System.Windows;
using JetBrains.Annotations;

namespace LorvoZo
{
	public static class XHBusyOverlayHelpers
	{
		static XHBusyOverlayHelpers()
		{
			LorvoZo_Windows.Access ( );
		}

		public static HorizontalAlignment HorizontalAlignment
		{
			[UsedImplicitly]
			get
			{
				return XHDesignHelpers.UseActualStyles ? HorizontalAlignment.Stretch : HorizontalAlignment.Left;
			}
		}
	}
}
