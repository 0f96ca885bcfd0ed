using System.Windows;

namespace MCX.Views
{
    /// <summary>
    /// Shown after a successful login.
    /// </summary>
    public partial class disclaimer : Window
    {
        public disclaimer()
        {
            InitializeComponent();
        }

        private void ok_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
