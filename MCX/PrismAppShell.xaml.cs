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
            PrismAppShellViewModel viewModel = new PrismAppShellViewModel();
            DataContext = viewModel;
            equityTab.DataContext = new LoadViewModel();
            optionsView.DataContext = new OptionsViewModel();
            // The trial login comes first; closing it without logging in ends the program.
            ContentRendered += (sender, e) => viewModel.LoginWindow(null);
        }
    }
}
