/*
 * Shows live measurements in three tabs: two indicator boards, horizontal and vertical, built by
 * one shared static layout creator, and a table of measurement records. The constructor builds
 * both boards through CreateIndicatorElement, which registers every indicator in _IndicatorList_.
 * It also builds the table's GridView, with a time column plus one column per parameter, and
 * subscribes to Monitoring's device-input and measurement events. Each device input updates the
 * status line and refreshes every registered indicator from the last measurement record; each
 * measurement may auto-select the newest table row. Monitoring is started on the first load only,
 * and the chosen tab is kept across unload and reload while Monitoring is open.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using LorvoZo;


namespace MeasurementControl
{
	public partial class MonitoringPage : CustomPage
	{
		public MonitoringPage()
		{
			InitializeComponent();
			// Both compositions create their elements through CreateIndicatorElement, so the
			// indicators of both boards end up in _IndicatorList_ and are refreshed together by
			// UpdateIndicators.
			contentcontrolSimpleIndicators.Content = _IndicatorBoardLayoutCreator_.CreateComposition(CreateIndicatorElement, Orientation.Horizontal);
			contentcontrolSimpleIndicators_Columns.Content = _IndicatorBoardLayoutCreator_.CreateComposition(CreateIndicatorElement, Orientation.Vertical);
			tabcontrol.Padding = new Thickness(0.0);

			GridView gridView = new GridView();
			gridView.AllowsColumnReorder = false;
			gridView.ColumnHeaderTemplate = (DataTemplate)Resources["ColumnHeaderDataTemplate"];
			gridView.ColumnHeaderContainerStyle = (Style)Resources["ColumnHeaderContainerStyle"];
			// The time column comes first, and parameter columns follow
			// MeasurementSettings.Parameters in order, so column n+1 shows value index n.
			GridViewColumn column = new GridViewColumn();
			column.Header = "Время";
			column.CellTemplate = (DataTemplate)Resources["TimeCellDataTemplate"];
			gridView.Columns.Add(column);
			for (Int32 index = 0; index < MeasurementSettings.ParameterCount; index++)
			{
				MeasurementParameter parameter = MeasurementSettings.Parameters[index];
				column = new GridViewColumn();
				column.Header = parameter.DisplayName;
				// Each column gets its own template bound to its own index, so one shared template
				// could not serve them all.
				column.CellTemplate = CreateListValueCellDataTemplate(index);
				gridView.Columns.Add(column);
			}
			listviewTable.View = gridView;
			// Rows come straight from Monitoring.MeasurementTable; Measurement_Handler relies on
			// Items.Count following that collection.
			listviewTable.ItemsSource = Monitoring.MeasurementTable;

			Monitoring.DeviceInputHandler += DeviceInput_Handler;
			Monitoring.MeasurementHandler += Measurement_Handler;
		}


		public override void DoCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
		}

		public override void DoCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
		}

		/// <summary>
		/// F1, F2 and F3 select and focus a tab; F9 toggles auto-scroll only while the table tab is
		/// selected.
		/// </summary>
		public override void DoKeyDown(object sender, KeyEventArgs e)
		{
			TabItem tabItem = null;
			if (XHInput.IsSoleKey(e, Key.F1)) tabItem = tabitemSimpleIndicators;
			if (XHInput.IsSoleKey(e, Key.F2)) tabItem = tabitemSimpleIndicators_Columns;
			if (XHInput.IsSoleKey(e, Key.F3)) tabItem = tabitemTable;
			if (tabItem != null)
			{
				tabcontrol.SelectedItem = tabItem;
				tabItem.Focus();
			}
			else if (XHInput.IsSoleKey(e, Key.F9) && (tabcontrol.SelectedItem == tabitemTable))
			{
				// Negating a nullable bool keeps null as null, so this flips the checkbox only
				// when it holds true or false.
				checkboxAutoScroll.IsChecked = !checkboxAutoScroll.IsChecked;
			}
		}


		// ==== Активность страницы

		public static readonly DependencyProperty IsActiveProperty = DependencyProperty.Register("IsActive", typeof(Boolean), typeof(MonitoringPage));
		/// <summary>
		/// Registered as a dependency property so bindings see changes; only Page_Loaded and
		/// Page_Unloaded set it.
		/// </summary>
		public Boolean IsActive
		{
			get { return (Boolean)GetValue(IsActiveProperty); }
			private set { SetValue(IsActiveProperty, value); }
		}


		/// <summary>
		/// Tab index restored by Page_Loaded; Page_Unloaded sets it to 0 when Monitoring is not
		/// open.
		/// </summary>
		private Int32 _TabIndex_;


		private void UpdateMainMenuContextItem()
		{
		}


		private Boolean ShowErrorOrCapitulate(Exception e)
		{
			// Before the first load, errors go to XHAppWaiting.ReportError; after it, to
			// App.CapitulateDbConnection, whose result is returned.
			return WasOnceLoaded ? App.CapitulateDbConnection(e) : XHAppWaiting.ReportError(e);
		}


		// ==== Прочие интерфейсные методы

		private void DeviceInput_Handler()
		{
			MeasurementInput input = Monitoring.LastInput;
			// With no input yet, the status line is cleared and the indicators are left as they
			// are.
			if (input == null)
			{
				textblockInputTime.Text = textblockRawInput.Text = "";
				// ClearValue restores the inherited or styled foreground instead of forcing a
				// fixed colour.
				textblockRawInput.ClearValue(TextBlock.ForegroundProperty);
			}
			else
			{
				// For an input time of 14:05:09 this shows "14:05 / 09".
				textblockInputTime.Text = String.Format("{0:HH}:{0:mm} / {0:ss}", input.Time);
				// Colour shows the state: brown for an error message, rosy brown for raw text with
				// error flags, aquamarine otherwise.
				if (input.HasError)
				{
					textblockRawInput.Foreground = Brushes.Brown;
					textblockRawInput.Text = input.ErrorMessage;
				}
				else
				{
					if (input.HasErrorFlags) textblockRawInput.Foreground = Brushes.RosyBrown;
					else textblockRawInput.Foreground = Brushes.Aquamarine;
					textblockRawInput.Text = input.RawInput ?? "";
				}
				// Indicators are refreshed only when an input exists, because
				// UpdateSimpleIndicator reads input.HasError without a null check.
				UpdateIndicators();
			}
		}

		private void Measurement_Handler()
		{
			// Selects the newest row; listviewTable_SelectionChanged then scrolls it into view. On
			// an empty table Count - 1 is -1, which clears the selection.
			if (checkboxAutoScroll.IsChecked.Value) listviewTable.SelectedIndex = listviewTable.Items.Count - 1;
		}


		/// <summary>
		/// Builds a cell template in code for one value index. The four bound paths reach
		/// MeasurementValueToStringConverter in this order: value, error flags, parameter, string
		/// value. OneTime mode computes the text once when the row is bound, so later changes to a
		/// record do not redraw the cell.
		/// </summary>
		private DataTemplate CreateListValueCellDataTemplate(Int32 valueIndex)
		{
			MultiBinding binding = new MultiBinding()
			{
				Mode = BindingMode.OneTime,
				Converter = new MeasurementValueToStringConverter(),
			};
			// For valueIndex 2 the paths are "Values[2]", "ErrorFlags[2]", "Parameters[2]" and
			// "StringValues[2]".
			binding.Bindings.Add(new Binding(String.Format("Values[{0}]", valueIndex)));
			binding.Bindings.Add(new Binding(String.Format("ErrorFlags[{0}]", valueIndex)));
			binding.Bindings.Add(new Binding(String.Format("Parameters[{0}]", valueIndex)));
			binding.Bindings.Add(new Binding(String.Format("StringValues[{0}]", valueIndex)));

			DataTemplate template = new DataTemplate();
			// The template's root is a StackPanel holding a single right-aligned TextBlock.
			FrameworkElementFactory panelFactory = new FrameworkElementFactory(typeof(StackPanel));
			template.VisualTree = panelFactory;
			FrameworkElementFactory textFactory = new FrameworkElementFactory(typeof(TextBlock));
			textFactory.SetBinding(TextBlock.TextProperty, binding);
			textFactory.SetValue(TextBlock.TextAlignmentProperty, TextAlignment.Right);
			panelFactory.AppendChild(textFactory);
			return template;
		}



		// ==== Обработчики событий интерфейса

		private void Page_Loaded(object sender, RoutedEventArgs e)
		{
			IsActive = true;
			tabcontrol.SelectedIndex = _TabIndex_;
			UpdateMainMenuContextItem();
			// One-time setup: fix the status time width, clear its text and start monitoring with
			// this page.
			if (!WasOnceLoaded)
			{
				WasOnceLoaded = true;
				// Locks the width to the size measured for the markup's initial text before
				// clearing it, so later time strings do not change the layout width.
				textblockInputTime.Width = textblockInputTime.ActualWidth;
				textblockInputTime.Text = "";
				Monitoring.GO(this);
			}
			((TabItem)tabcontrol.Items[_TabIndex_]).Focus();
			XHBackgroundOperation.WaitOperationDeactivateAppWaiting(true);
		}

		private void Page_Unloaded(object sender, RoutedEventArgs e)
		{
			// The tab is remembered only while Monitoring is open; otherwise the next load starts
			// on the first tab.
			_TabIndex_ = Monitoring.IsOpen ? tabcontrol.SelectedIndex : 0;
			IsActive = false;
			UpdateMainMenuContextItem();
		}

		private void tabcontrol_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// SelectionChanged also bubbles up from nested selectors such as the ListView, so only
			// the tab control's own changes count here.
			if (e.OriginalSource == tabcontrol) UpdateMainMenuContextItem();
		}

		private void listviewTable_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			object item = listviewTable.SelectedItem;
			if (item != null)
			{
				listviewTable.ScrollIntoView(item);
				// The container can be null when no row element exists for the item; focus moves
				// only when keyboard focus is already inside the list, so auto-scroll does not
				// pull focus from elsewhere.
				ListViewItem container = (ListViewItem)listviewTable.ItemContainerGenerator.ContainerFromItem(item);
				if (listviewTable.IsKeyboardFocusWithin && (container != null)) container.Focus();
			}
		}

		private void listviewTable_GotFocus(object sender, RoutedEventArgs e)
		{
			ListViewItem container = e.OriginalSource as ListViewItem;
			// The reverse link: a row that gets focus becomes the selected item, so focus and
			// selection stay together.
			if (container != null) listviewTable.SelectedItem = listviewTable.ItemContainerGenerator.ItemFromContainer(container);
		}

		private void checkboxAutoScroll_CheckedUnchecked(object sender, RoutedEventArgs e)
		{
			// The IsInitialized check ignores Checked and Unchecked events raised while markup
			// values are applied during InitializeComponent.
			if (IsInitialized) App.OperationClick();
		}



		// ==== Вставка индикаторов

		private List<CompoundIndicatorLink> _IndicatorList_ = new List<CompoundIndicatorLink>();


		/// <summary>
		/// Builds one indicator: a rounded panel with the parameter name on top and a value area
		/// below. The value text sits in a Viewbox in the middle row, and an IndicationBar fills a
		/// 30-pixel column over all three rows. The element goes to the layout creator, while its
		/// text block, bar and parameter are kept in _IndicatorList_ for updates.
		/// </summary>
		private FrameworkElement CreateIndicatorElement(MeasurementParameter parameter)
		{
			Brush brush = new LinearGradientBrush(new GradientStopCollection()
			{
				new GradientStop(Colors.DimGray, 0.0),
				new GradientStop(Colors.Gray, 0.7),
				new GradientStop(Colors.LightGray, 1.0),
			});
			Border border = new Border()
			{
				BorderThickness = new Thickness(2.0),
				BorderBrush = Brushes.Azure,
				Background = brush,
				CornerRadius = new CornerRadius(5.0),
			};

			Grid mainGrid = new Grid();
			mainGrid.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
			mainGrid.RowDefinitions.Add(new RowDefinition());
			border.Child = mainGrid;

			Grid labelGrid = new Grid();
			labelGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Auto });
			labelGrid.ColumnDefinitions.Add(new ColumnDefinition());
			mainGrid.Children.Add(labelGrid);

			Border labelBorder = new Border()
			{
				Margin = new Thickness(5.0, 2.0, 5.0, 0.0),
				Padding = new Thickness(7.0, 2.0, 15.0, 2.0),
				HorizontalAlignment = HorizontalAlignment.Center,
				BorderThickness = new Thickness(1.0),
				CornerRadius = new CornerRadius(7.0, 25.0, 1.0, 1.0),
				Background = Brushes.Black,
				BorderBrush = Brushes.Azure,
			};
			labelGrid.Children.Add(labelBorder);

			TextBlock labelBlock = new TextBlock()
			{
				Text = parameter.DisplayName,
				Foreground = new SolidColorBrush(parameter.Color),
				FontSize = 22,
				FontWeight = FontWeights.SemiBold,
				FontFamily = new FontFamily("Arial"),
			};
			labelBorder.Child = labelBlock;

			Border valueBorder = new Border()
			{
				Margin = new Thickness(5.0, 0.0, 5.0, 5.0),
				BorderThickness = new Thickness(1.0),
				BorderBrush = Brushes.Azure,
				Background = Brushes.Black,
			};
			Grid.SetRow(valueBorder, 1);
			mainGrid.Children.Add(valueBorder);

			Grid valueGrid = new Grid();
			// Row weights 1:5:1 give the value text 5/7 of the height; for 70 pixels that is 10,
			// 50 and 10.
			valueGrid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1.0, GridUnitType.Star) });
			valueGrid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(5.0, GridUnitType.Star) });
			valueGrid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1.0, GridUnitType.Star) });
			valueGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1.0, GridUnitType.Star) });
			valueGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(30.0, GridUnitType.Pixel) });
			valueBorder.Child = valueGrid;

			// The Viewbox scales the TextBlock to the middle row, so the digit size follows the
			// indicator size and not a font size.
			Viewbox valueBox = new Viewbox()
			{
				Margin = new Thickness(10.0, 0.0, 10.0, 0.0),
				HorizontalAlignment = HorizontalAlignment.Right,
				VerticalAlignment = VerticalAlignment.Stretch,
			};
			Grid.SetRow(valueBox, 1);
			valueGrid.Children.Add(valueBox);

			TextBlock valueBlock = new TextBlock()
			{
				FontFamily = new FontFamily("Verdana")
			};
			valueBox.Child = valueBlock;

			IndicationBar indicationBar = new IndicationBar(parameter)
			{
				Margin = new Thickness(0.0, 2.0, 2.0, 2.0),
				Value = null,
			};
			Grid.SetColumn(indicationBar, 1);
			Grid.SetRowSpan(indicationBar, 3);
			valueGrid.Children.Add(indicationBar);

			_IndicatorList_.Add(new CompoundIndicatorLink
			{
				ValueTextBlock = valueBlock,
				IndicationBar = indicationBar,
				Parameter = parameter,
			});
			return border;
		}


		private static readonly IndicatorBoardLayoutCreator _IndicatorBoardLayoutCreator_;

		/// <summary>
		/// Builds the board layout once for all pages from four calls of three parameter names.
		/// </summary>
		static MonitoringPage()
		{
			IndicatorBoardLayoutCreator creator = new IndicatorBoardLayoutCreator();
			creator.AddParameters("Давление ТЖ", "Инжектор (спуск)", "Инжектор_подъём");
			creator.AddParameters("Прижим цепи", "Барабан", "П В О");
			creator.AddParameters("Герметизатор", "Устье", "Глубина");
			creator.AddParameters("Параметр-I", "Параметр-II", "Параметр-III");
			_IndicatorBoardLayoutCreator_ = creator;
		}


		private void UpdateIndicators()
		{
			foreach (CompoundIndicatorLink link in _IndicatorList_)
				UpdateSimpleIndicator(link.ValueTextBlock, link.IndicationBar, link.Parameter);
		}

		/// <summary>
		/// Text and value stay null when the input has an error or there is no record. When
		/// GetValue sets its error flag, the text is left null but the value still goes to the bar;
		/// for example value 42 with error gives empty text, the default foreground and a bar at
		/// 42.
		/// </summary>
		private void UpdateSimpleIndicator(TextBlock valueTextBlock, IndicationBar indicationBar, MeasurementParameter parameter)
		{
			MeasurementInput input = Monitoring.LastInput;
			String valueText = null;
			Double? value = null;
			if (!input.HasError)
			{
				Boolean error = false;
				MeasurementRecord record = Monitoring.LastMeasurementRecord;
				if (record != null) value = record.GetValue(parameter, out error);
				if (value.HasValue && !error) valueText = parameter.FormatValue(value.Value);
			}
			valueTextBlock.Text = valueText;
			if ((valueText != null) && value.HasValue)
			{
				// The lower limit is tested first: with lower 10 and upper 90, a value of 10 is
				// DeepSkyBlue, 95 is Tomato and 50 is White. If the limits overlap, the lower one
				// wins.
				valueTextBlock.Foreground =
					((parameter.CriticalLowerValue.HasValue) && (value.Value <= parameter.CriticalLowerValue.Value)) ?
					Brushes.DeepSkyBlue :
					((parameter.CriticalUpperValue.HasValue) && (value.Value >= parameter.CriticalUpperValue.Value)) ?
					Brushes.Tomato : Brushes.White;
			}
			else valueTextBlock.ClearValue(TextBlock.ForegroundProperty);
			indicationBar.Value = value;
		}
	}
}
