/*
 * Hosts a drawing page inside a WebView2 control and moves the finished artwork out of it. On load
 * the control is initialized, a message handler is attached, some browser features are switched
 * off, and a local HTML page is opened. The page posts "CANVAS_READY", which sets _webReady on the
 * UI thread. The copy, export and external-editor handlers all get a PNG data URL through
 * GetCanvasDataUrl, decode its base64 body, and then put the bytes on the clipboard, into a chosen
 * file, or into a temp file handed to an editor. Ctrl+Z and Ctrl+Y call undo and redo functions in
 * the page script, and Escape closes the window.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Microsoft.Web.WebView2.Core;
using Microsoft.Win32;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace ZenveFen
{
    public partial class CalligraphyStudio : Window
    {
        /// <summary>
        /// Set only when the page posts its ready message. Until then GetCanvasDataUrl returns null
        /// and every output handler stops without changing the status text again.
        /// </summary>
        private bool _webReady = false;

        [DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);
        [DllImport("user32.dll")]
        private static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);
        /// <summary>
        /// Win32 show command that restores a minimized window to its normal size and position. It
        /// is used before the editor window is brought to the front.
        /// </summary>
        private const int SW_RESTORE = 9;

        public CalligraphyStudio()
        {
            InitializeComponent();
            Loaded += OnLoaded;
            KeyDown += OnKeyDown;
        }

        private async void OnLoaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // CoreWebView2 exists only after this await completes, so the handler and settings
                // below must come after it.
                await WebCanvas.EnsureCoreWebView2Async();
                WebCanvas.CoreWebView2.WebMessageReceived += OnWebMessage;
                WebCanvas.CoreWebView2.Settings.AreDevToolsEnabled = false;
                WebCanvas.CoreWebView2.Settings.IsStatusBarEnabled = false;
                // Dev tools, the status bar and browser accelerator keys such as reload or find
                // are switched off, so the page does not behave like a browser tab.
                WebCanvas.CoreWebView2.Settings.AreBrowserAcceleratorKeysEnabled = false;

                // The page is looked up beside the executable. If it is missing, nothing is
                // opened, no ready message ever arrives, and the label keeps showing the loading
                // text.
                string htmlPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CalligraphyEngine.html");
                if (File.Exists(htmlPath))
                    WebCanvas.CoreWebView2.Navigate("file:///" + htmlPath.Replace('\\', '/'));
                
                if (StatusLabel != null) StatusLabel.Text = "⏳ Loading 20 Brushes & 20 Styles Studio...";
            }
            catch (Exception ex)
            {
                if (StatusLabel != null) StatusLabel.Text = "❌ WebView2 error: " + ex.Message;
            }
        }

        private void OnWebMessage(object sender, CoreWebView2WebMessageReceivedEventArgs e)
        {
            string msg = e.TryGetWebMessageAsString();
            if (msg == "CANVAS_READY")
            {
                // The flag and label are changed through the window's dispatcher, which is the
                // thread the button handlers run on.
                Dispatcher.Invoke(() => {
                    _webReady = true;
                    if (StatusLabel != null) StatusLabel.Text = "✓ Ready: 20 Brushes & 20 Styles loaded — Draw with mouse or tablet";
                });
            }
        }

        private async Task<string> GetCanvasDataUrl()
        {
            if (!_webReady) return null;
            // ExecuteScriptAsync returns the script result as JSON, so a string comes back quoted
            // and escaped, and deserializing it yields the raw data URL. Any result that does not
            // start with a quote, such as null, is returned unchanged.
            string resultJson = await WebCanvas.CoreWebView2.ExecuteScriptAsync("getCanvasDataURL()");
            if (resultJson.StartsWith("\""))
                resultJson = JsonSerializer.Deserialize<string>(resultJson);
            return resultJson;
        }

        private BitmapImage DataUrlToBitmap(string dataUrl)
        {
            // Only PNG data URLs are decoded. Any other prefix returns null before any base64 work
            // is done.
            if (!dataUrl.StartsWith("data:image/png;base64,")) return null;
            byte[] bytes = Convert.FromBase64String(dataUrl.Substring("data:image/png;base64,".Length));
            var bmp = new BitmapImage();
            bmp.BeginInit();
            bmp.StreamSource = new MemoryStream(bytes);
            // OnLoad makes EndInit read the whole stream at once. Freeze then makes the bitmap
            // read-only and usable from other threads.
            bmp.CacheOption = BitmapCacheOption.OnLoad;
            bmp.EndInit();
            bmp.Freeze();
            return bmp;
        }

        private async void CopyBtn_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (StatusLabel != null) StatusLabel.Text = "⏳ Copying transparent artwork...";
                string dataUrl = await GetCanvasDataUrl();
                if (dataUrl == null) return;

                if (!dataUrl.StartsWith("data:image/png;base64,")) return;
                byte[] bytes = Convert.FromBase64String(dataUrl.Substring("data:image/png;base64,".Length));
                var bmp = new BitmapImage();
                bmp.BeginInit();
                bmp.StreamSource = new MemoryStream(bytes);
                bmp.CacheOption = BitmapCacheOption.OnLoad;
                bmp.EndInit();
                bmp.Freeze();

                // The clipboard gets two formats: a standard bitmap through SetImage, and the
                // untouched PNG bytes under the "PNG" name, which keeps transparency for programs
                // that read that format. The true flag keeps the data after this app exits.
                var dataObj = new DataObject();
                dataObj.SetImage(bmp);
                dataObj.SetData("PNG", new MemoryStream(bytes));
                Clipboard.SetDataObject(dataObj, true);

                if (StatusLabel != null) StatusLabel.Text = "📋 Transparent artwork copied! Paste in Photoshop with Ctrl+V (New Layer)";
            }
            catch (Exception ex) { if (StatusLabel != null) StatusLabel.Text = "❌ " + ex.Message; }
        }

        private async void ExportBtn_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var dlg = new SaveFileDialog {
                    Title = "Export Calligraphy Art", Filter = "PNG Image|*.png",
                    FileName = "calligraphy_art.png",
                    InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop)
                };
                // If the dialog is cancelled, the method returns before the page is asked for any
                // image data.
                if (dlg.ShowDialog() != true) return;
                if (StatusLabel != null) StatusLabel.Text = "⏳ Exporting PNG...";

                string dataUrl = await GetCanvasDataUrl();
                if (dataUrl == null) return;

                // The bytes decoded from the data URL are written exactly as the page encoded
                // them, with no re-encoding through a bitmap.
                byte[] bytes = Convert.FromBase64String(dataUrl.Substring("data:image/png;base64,".Length));
                File.WriteAllBytes(dlg.FileName, bytes);
                if (StatusLabel != null) StatusLabel.Text = "✓ Saved: " + Path.GetFileName(dlg.FileName);
            }
            catch (Exception ex) { if (StatusLabel != null) StatusLabel.Text = "❌ " + ex.Message; }
        }

        private async void PsBtn_Click(object sender, RoutedEventArgs e)
        {
            try
            {
// The temp file name is fixed, so each hand-off overwrites the previous file.
string tmpPath = Path.Combine(Path.GetTempPath(), "TeluguCalligraphyArt.png");
                if (StatusLabel != null) StatusLabel.Text = "⏳ Preparing transparent calligraphy layer for Photoshop...";

                string dataUrl = await GetCanvasDataUrl();
                if (dataUrl == null) return;

                if (!dataUrl.StartsWith("data:image/png;base64,")) return;
                byte[] bytes = Convert.FromBase64String(dataUrl.Substring("data:image/png;base64,".Length));
                File.WriteAllBytes(tmpPath, bytes);

                var bmp = new BitmapImage();
                bmp.BeginInit();
                bmp.StreamSource = new MemoryStream(bytes);
                bmp.CacheOption = BitmapCacheOption.OnLoad;
                bmp.EndInit();
                bmp.Freeze();

                var dataObj = new DataObject();
                dataObj.SetImage(bmp);
                dataObj.SetData("PNG", new MemoryStream(bytes));
                Clipboard.SetDataObject(dataObj, true);

                // A running instance is checked first. If one with a main window is found, it is
                // restored and brought forward, and the user pastes from the clipboard; the temp
                // file is not opened.
                var psProcess = System.Diagnostics.Process.GetProcessesByName("Photoshop")
                    .FirstOrDefault();

                if (psProcess != null && psProcess.MainWindowHandle != IntPtr.Zero)
                {
                    ShowWindow(psProcess.MainWindowHandle, SW_RESTORE);
                    SetForegroundWindow(psProcess.MainWindowHandle);
                    if (StatusLabel != null) StatusLabel.Text = "✓ Transparent Layer Ready! Switched to Photoshop — Press Ctrl+V on your canvas!";
                    return;
                }

                // Otherwise the install paths are tried in the order listed and the first one that
                // exists is used. When none exists the result is "", which fails the File.Exists
                // check below.
                string psExe = @"C:\Program Files\Adobe\Adobe Photoshop 2026\Photoshop.exe";
                if (!File.Exists(psExe))
                    psExe = new[] { @"C:\Program Files\Adobe\Adobe Photoshop 2025\Photoshop.exe",
                                   @"C:\Program Files\Adobe\Adobe Photoshop 2024\Photoshop.exe",
                                   @"C:\Program Files\Adobe\Adobe Photoshop 2023\Photoshop.exe",
                                   @"C:\Program Files\Adobe\Adobe Photoshop 2022\Photoshop.exe",
                                   @"C:\Program Files\Adobe\Adobe Photoshop 2021\Photoshop.exe",
                                   @"C:\Program Files\Adobe\Adobe Photoshop CC 2019\Photoshop.exe",
                                   @"C:\Program Files\Adobe\Adobe Photoshop CS6 (64 Bit)\Photoshop.exe" }
                              .FirstOrDefault(File.Exists) ?? "";
                if (!File.Exists(psExe))
                {
                    // The second message is appended to the first, because the clipboard copy has
                    // already succeeded at this point.
                    if (StatusLabel != null) StatusLabel.Text = "❌ Photoshop not found. Use Export PNG.";
                    if (StatusLabel != null) StatusLabel.Text += " 📋 Copied with transparency! Open Photoshop and press Ctrl+V.";
                    return;
                }

                // The temp path is wrapped in quotes so that a temp folder containing spaces still
                // arrives as a single argument.
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo {
                    FileName = psExe, Arguments = "\"" + tmpPath + "\"", UseShellExecute = true
                });
                if (StatusLabel != null) StatusLabel.Text = "🚀 Launched in Photoshop! Press Ctrl+V to paste onto any open canvas.";
            }
            catch (Exception ex) { if (StatusLabel != null) StatusLabel.Text = "❌ " + ex.Message; }
        }

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            // Escape closes the window at once and skips the shortcut checks below.
            if (e.Key == Key.Escape) { Close(); return; }
            // Modifiers must equal Control exactly, so Ctrl+Shift+Z does not match. The script
            // checks that the function exists, and the returned task is not awaited.
            if (Keyboard.Modifiers == ModifierKeys.Control && e.Key == Key.Z) {
                e.Handled = true;
                WebCanvas.ExecuteScriptAsync("if(window.undoAction) window.undoAction();");
            }
            if (Keyboard.Modifiers == ModifierKeys.Control && e.Key == Key.Y) {
                e.Handled = true;
                WebCanvas.ExecuteScriptAsync("if(window.redoAction) window.redoAction();");
            }
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            // Presses on the web canvas are left to the drawing page. Presses anywhere else start
            // a window drag.
            if (e.Source is Microsoft.Web.WebView2.Wpf.WebView2) return;
            DragMove();
        }

        private void CloseBtn_Click(object sender, RoutedEventArgs e) => Close();
    }
}
