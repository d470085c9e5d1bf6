using System.Windows;

namespace ZenveFen
{
    /// <summary>
    /// Photoshop only, the toggle key and the suggestion font size. Save keeps them in
    /// settings.json and applies them at once.
    /// </summary>
    public partial class SettingsWindow : Window
    {
        private readonly KeyboardHook _hook;
        private readonly AppSettings _settings = AppSettings.Load();

        public SettingsWindow(KeyboardHook hook)
        {
            InitializeComponent();
            _hook = hook;
            PhotoshopOnlyCheck.IsChecked = _settings.PhotoshopOnly;
            ToggleKeyCombo.ItemsSource = AppSettings.ToggleKeys.Keys;
            ToggleKeyCombo.SelectedItem = AppSettings.ToggleKeys.ContainsKey(_settings.PrimaryHotkey) ? _settings.PrimaryHotkey : "F12";
            FontSizeSlider.Value = _settings.SuggestionFontSize;
        }

        private void FontSizeSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Also raised while InitializeComponent runs, before the label exists.
            if (FontSizeLabel != null) FontSizeLabel.Text = e.NewValue.ToString("0");
        }

        private void Save_Click(object sender, RoutedEventArgs e)
        {
            _settings.PhotoshopOnly = PhotoshopOnlyCheck.IsChecked == true;
            _settings.PrimaryHotkey = (string)ToggleKeyCombo.SelectedItem;
            _settings.SuggestionFontSize = FontSizeSlider.Value;
            _settings.Save();

            _hook.PhotoshopOnly = _settings.PhotoshopOnly;
            _hook.PrimaryToggleKey = AppSettings.GetToggleKeyCode(_settings.PrimaryHotkey);
            SuggestionWindow.BaseFontSize = _settings.SuggestionFontSize;
            Close();
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
