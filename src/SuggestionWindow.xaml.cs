using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace ZenveFen
{
    /// <summary>
    /// The suggestion popup of direct typing: a small topmost window that takes no focus and
    /// shows the held word, its Telugu preview and the numbered suggestions near the mouse pointer.
    /// </summary>
    public partial class SuggestionWindow : Window
    {
        [StructLayout(LayoutKind.Sequential)]
        private struct POINT
        {
            public int X;
            public int Y;
        }

        [DllImport("user32.dll")]
        private static extern bool GetCursorPos(out POINT point);
        [DllImport("user32.dll")]
        private static extern int GetWindowLong(IntPtr hWnd, int nIndex);
        [DllImport("user32.dll")]
        private static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

        private const int GWL_EXSTYLE = -20;
        private const int WS_EX_NOACTIVATE = 0x08000000;
        private const int WS_EX_TOOLWINDOW = 0x00000080;

        /// <summary>
        /// The size of the Telugu text, from the settings.
        /// </summary>
        public static double BaseFontSize { get; set; } = 22;

        public SuggestionWindow()
        {
            InitializeComponent();
            // A click on the popup must not take the focus from Photoshop.
            SourceInitialized += (s, e) =>
            {
                IntPtr handle = new WindowInteropHelper(this).Handle;
                SetWindowLong(handle, GWL_EXSTYLE, GetWindowLong(handle, GWL_EXSTYLE) | WS_EX_NOACTIVATE | WS_EX_TOOLWINDOW);
            };
        }

        public void ShowSuggestions(string word, string preview, IReadOnlyList<string> suggestions)
        {
            WordText.Text = word;
            PreviewText.Text = preview;
            PreviewText.FontSize = BaseFontSize;
            SuggestionList.FontSize = BaseFontSize * 0.8;
            SuggestionList.ItemsSource = suggestions.Select((s, i) => $"{i + 1}. {s}").ToList();

            if (GetCursorPos(out POINT pointer))
            {
                // The pointer is in device pixels; Left and Top are in device-independent units.
                double scale = PresentationSource.FromVisual(this)?.CompositionTarget.TransformFromDevice.M11 ?? 1.0;
                Left = (pointer.X + 16) * scale;
                Top = (pointer.Y + 20) * scale;
            }
            if (!IsVisible) Show();
        }

        public void HideSuggestions()
        {
            Hide();
        }
    }
}
