using System.Windows;

namespace MCX
{
    /// <summary>
    /// Creates the shell and shows it as the program's main window.
    /// </summary>
    class BootStrapper
    {
        public void Run()
        {
            PrismAppShell shell = new PrismAppShell();
            Application.Current.MainWindow = shell;
            shell.Show();
        }
    }
}
