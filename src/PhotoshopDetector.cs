using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace ZenveFen
{
    /// <summary>
    /// Tells whether Photoshop is the application in front.
    /// </summary>
    public static class PhotoshopDetector
    {
        [DllImport("user32.dll")]
        private static extern IntPtr GetForegroundWindow();
        [DllImport("user32.dll")]
        private static extern uint GetWindowThreadProcessId(IntPtr hWnd, out uint processId);

        /// <summary>
        /// True when the foreground window belongs to a process named Photoshop.
        /// </summary>
        public static bool IsPhotoshopActive()
        {
            IntPtr window = GetForegroundWindow();
            if (window == IntPtr.Zero) return false;
            GetWindowThreadProcessId(window, out uint processId);
            try
            {
                using var process = Process.GetProcessById((int)processId);
                return string.Equals(process.ProcessName, "Photoshop", StringComparison.OrdinalIgnoreCase);
            }
            catch
            {
                // The process ended in between.
                return false;
            }
        }
    }
}
