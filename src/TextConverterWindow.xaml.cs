/*
 * A borderless WPF window that takes Unicode Telugu text from an input box or the clipboard, runs
 * it through Telugu7Encoder.Convert and shows the result in an output box. Every outcome is
 * reported in a status label rather than a dialog. Paste and the send button both go through
 * DoConvert, the only place conversion happens. Copy and send put the output on the clipboard, and
 * send also looks up a running process by name and uses two user32 calls to restore and focus its
 * main window so the user can paste at once.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Collections.Concurrent;
using System.Net.Http;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Microsoft.Web.WebView2.Core;

namespace ZenveFen
{
    public partial class TextConverterWindow : Window
    {
        /// <summary>
        /// Native calls used by the send action: ShowWindow with SW_RESTORE brings a minimized
        /// window back before SetForegroundWindow gives it focus.
        /// </summary>
        [DllImport("user32.dll")]
        static extern bool SetForegroundWindow(IntPtr hWnd);
        [DllImport("user32.dll")]
        static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);
        const int SW_RESTORE = 9;

        public TextConverterWindow()
        {
            InitializeComponent();
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove lets any part of the window act as a title bar; it only works while the
            // left button is held, which this handler's event ensures.
            DragMove();
        }

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void Paste_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Non-text clipboard content is ignored without a message, and clipboard access
                // that throws is reported by the catch below.
                if (Clipboard.ContainsText())
                {
                    InputBox.Text = Clipboard.GetText();
                    // Pasting converts at once, overwriting the character-count status that the
                    // TextChanged handler set during the assignment above.
                    DoConvert();
                }
            }
            catch (Exception ex)
            {
                StatusLabel.Text = "Paste error: " + ex.Message;
            }
        }

        private void ClearInput_Click(object sender, RoutedEventArgs e)
        {
            InputBox.Clear();
            OutputBox.Clear();
            // Clear fires InputBox_TextChanged, which sets the ready message first, so this line
            // must come after the Clear calls to be the one shown.
            StatusLabel.Text = "Cleared input and output.";
        }

        private void Convert_Click(object sender, RoutedEventArgs e)
        {
            DoConvert();
        }

        private void DoConvert()
        {
            string input = InputBox.Text;
            // Only null or empty input is rejected; whitespace-only text is still passed to the
            // encoder.
            if (string.IsNullOrEmpty(input))
            {
                StatusLabel.Text = "⚠️ Please enter or paste Telugu text first.";
                return;
            }

            try
            {
                string converted = Telugu7Encoder.Convert(input);
                OutputBox.Text = converted;
                // The count is input.Length in UTF-16 code units, so a consonant plus vowel sign
                // such as U+0C15 U+0C3E reports 2.
                StatusLabel.Text = $"✓ Converted {input.Length} Unicode characters to Anu (Telugu 7) format!";
            }
            catch (Exception ex)
            {
                StatusLabel.Text = "Conversion error: " + ex.Message;
            }
        }

        private void CopyOutput_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string output = OutputBox.Text;
                if (string.IsNullOrEmpty(output))
                {
                    StatusLabel.Text = "⚠️ Nothing to copy. Click Convert first.";
                    return;
                }

                Clipboard.SetText(output);
                StatusLabel.Text = "📋 Converted text copied to clipboard! Paste into Photoshop with Anu font.";
            }
            catch (Exception ex)
            {
                StatusLabel.Text = "Copy error: " + ex.Message;
            }
        }

        private void SendToPhotoshop_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string output = OutputBox.Text;
                if (string.IsNullOrEmpty(output))
                {
                    // When the output is empty, conversion runs first; if the input is also empty,
                    // DoConvert's warning is then replaced by the one below.
                    DoConvert();
                    output = OutputBox.Text;
                }

                if (string.IsNullOrEmpty(output))
                {
                    StatusLabel.Text = "⚠️ Please enter text to convert first.";
                    return;
                }

                // The clipboard is filled before switching windows so the text is ready when the
                // user pastes.
                Clipboard.SetText(output);

                // Find Photoshop process and bring it to front
                var ps = System.Diagnostics.Process.GetProcessesByName("Photoshop").FirstOrDefault();
                // Only the first matching process is used, and one with no main window handle
                // falls through to the manual-paste message.
                if (ps != null && ps.MainWindowHandle != IntPtr.Zero)
                {
                    ShowWindow(ps.MainWindowHandle, SW_RESTORE);
                    SetForegroundWindow(ps.MainWindowHandle);
                    StatusLabel.Text = "✓ Copied! Switched to Photoshop — Press Ctrl+V with Anu font selected!";
                }
                else
                {
                    StatusLabel.Text = "📋 Text copied! Open Photoshop, select Anu font and press Ctrl+V.";
                }
            }
            catch (Exception ex)
            {
                StatusLabel.Text = "Error: " + ex.Message;
            }
        }

        private void InputBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            int len = InputBox.Text.Length;
            if (len == 0)
            {
                StatusLabel.Text = "Ready to convert Unicode text to Anu font format";
                return;
            }
            StatusLabel.Text = $"{len} Unicode characters entered.";
        }
    }
}
