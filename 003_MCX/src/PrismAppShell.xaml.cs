using MCX.ViewModels;
using System.Windows;

namespace MCX
{
    /// <summary>
    /// The main window. Its view models look the window up among the open windows when they are
    /// built, so they are created once it exists, and live as long as it does.
    /// </summary>
    public partial class PrismAppShell : Window
    {
        public PrismAppShell()
        {
            InitializeComponent();
            DataContext = new PrismAppShellViewModel();
            equityTab.DataContext = new LoadViewModel();
            optionsView.DataContext = new OptionsViewModel();
        }
    }
}
