using System.Windows;

namespace ZenveFen
{
    /// <summary>
    /// The start: opens MainWindow, and ends the program when it closes, even while the hidden
    /// suggestion popup is still open.
    /// </summary>
    public partial class App : Application
    {
    }
}
