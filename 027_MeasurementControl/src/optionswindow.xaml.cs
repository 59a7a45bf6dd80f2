/*
 * Modal dialog that edits two application settings through checkboxes. On load it fills them from
 * App.Settings and sets the buttons' enabled states, and any later checkbox change enables all
 * three action buttons. Apply-and-save runs as a background operation and closes the dialog only
 * when App.ApplySettings reports success. Apply-only applies and closes at once, and Defaults only
 * refills the checkboxes.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using LorvoZo;


namespace MeasurementControl
{
	public partial class OptionsWindow : CustomWindow
	{
		public OptionsWindow()
		{
			// The wait cursor set here is reset at the end of Window_Loaded.
			XHCursor.SetWait();
			InitializeComponent();
		}


		public static void PerformDialog()
		{
			new OptionsWindow().ShowDialog();
		}


		// ---- Общие методы ----

		private AppSettings GetSettingsFromElements()
		{
			AppSettings settings = new AppSettings();
			settings.StartMaximized = checkboxStartMaximized.IsChecked.Value;
			settings.UseBeeperAccompaniment = checkboxUseBeeperAccompaniment.IsChecked.Value;
			return settings;
		}


		private void SetElementsBySettings(AppSettings settings)
		{
			checkboxStartMaximized.IsChecked = settings.StartMaximized;
			checkboxUseBeeperAccompaniment.IsChecked = settings.UseBeeperAccompaniment;
		}


		private void ProcessElementsChanged()
		{
			buttonApplyAndSave.IsEnabled = buttonApplyOnly.IsEnabled = buttonDefaults.IsEnabled = true;
		}


		private void Window_CheckedUnchecked(object sender, RoutedEventArgs e)
		{
			if (e.Source is CheckBox) ProcessElementsChanged();
		}


		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			// The handler detaches itself, so this setup runs once even if Loaded fires again.
			Loaded -= Window_Loaded;
			AppSettings settings = App.Settings;
			SetElementsBySettings(settings);
			buttonApplyAndSave.IsEnabled = App.HasNonsavedSettings;
			buttonDefaults.IsEnabled = !settings.IsDefault;
			// Handlers are added after the checkboxes were filled, so loading the settings does
			// not enable the buttons.
			AddHandler(ToggleButton.CheckedEvent, new RoutedEventHandler(Window_CheckedUnchecked));
			AddHandler(ToggleButton.UncheckedEvent, new RoutedEventHandler(Window_CheckedUnchecked));
			XHFocus.MoveToFirstElementOf(this);
			XHCursor.Reset();
		}



		// ---- Обработчики событий интерфейса ----

		private void buttonApplyAndSave_Click(object sender, RoutedEventArgs e)
		{
			AppSettings settings = GetSettingsFromElements();
			XHBackgroundOperation.Start("Сохранение настроек приложения", () =>
			{
				// The lambda runs through XHBackgroundOperation; DialogResult is set back through
				// XHDispatcher.Synchronize, and on failure the window stays open.
				if (App.ApplySettings(settings, true))
					XHDispatcher.Synchronize(() => { DialogResult = true; });
			});
		}


		private void buttonApplyOnly_Click(object sender, RoutedEventArgs e)
		{
			using (new XHWaitCursor())
			{
				App.ApplySettings(GetSettingsFromElements());
				DialogResult = true;
			}
		}


		private void buttonDefaults_Click(object sender, RoutedEventArgs e)
		{
			// Only the checkboxes change; nothing is applied until an apply button is clicked.
			SetElementsBySettings(AppSettings.Default);
			buttonDefaults.IsEnabled = false;
			buttonApplyAndSave.Focus();
		}


		private void buttonCancel_Click(object sender, RoutedEventArgs e)
		{
			DialogResult = false;
		}


		private void Window_KeyDown(object sender, KeyEventArgs e)
		{
			// Enter while Apply-and-save is disabled plays the disabled sound.
			if (XHInput.IsSoleEnterKey(e) && !buttonApplyAndSave.IsEnabled) XHSound.PlayDisabled();
		}
	}
}
