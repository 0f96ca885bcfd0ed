using System.Windows;

namespace MCX
{
    /// <summary>
    /// The stocks scanner window. StocksScannerMainClass looks it up among the open windows when it
    /// is built, so it is created once the window exists.
    /// </summary>
    public partial class StocksScannerView : Window
    {
        public StocksScannerView()
        {
            InitializeComponent();
            DataContext = new StocksScannerMainClass();
        }

        /// <summary>
        /// A chosen condition can be analysed.
        /// </summary>
        private void condition_Checked(object sender, RoutedEventArgs e)
        {
            STKanalyse.IsEnabled = true;
        }
    }
}
