/*
 * Style selector whose SelectStyle defers entirely to the base StyleSelector, returning its choice
 * unchanged.
 */
using System.Windows;
using System.Windows.Controls;


namespace MeasurementControl
{
	public class ListBoxItemStyleSelector : StyleSelector
	{
		public override Style SelectStyle(object item, DependencyObject container)
		{
			return base.SelectStyle(item, container);
		}
	}
}
