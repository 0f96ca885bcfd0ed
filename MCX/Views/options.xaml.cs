/*
 * A user control that stores its latest instance in a static field so other code can reach it. It
 * can blank every text box directly inside three grids and show or hide a pair of
 * underlying-volatility labels.
 */
using System.Windows.Controls;
using System.Linq;
using System.Collections.Generic;

namespace MCX.Views
{
    public partial class Options : UserControl
    {
        /// <summary>
        /// Each constructor call overwrites this, so it refers only to the most recently created
        /// instance.
        /// </summary>
        public static Options OptionsWindow;
        public Options()
        {
            InitializeComponent();
            OptionsWindow = this;
        }

        public void clearValues()
        {
            // Children gives only the grid's direct children, so text boxes nested in other panels
            // inside a grid are not cleared.
            IEnumerable<TextBox> allTxtbxInGrid1 = optionGrid1.Children.OfType<TextBox>();
            foreach (TextBox tb in allTxtbxInGrid1)
                tb.Text = string.Empty;
            
            IEnumerable<TextBox> allTxtbxInGrid2 = optionGrid2.Children.OfType<TextBox>();
            foreach (TextBox tb in allTxtbxInGrid2)
                tb.Text = string.Empty;

            IEnumerable<TextBox> allTxtbxInGrid3 = optionGrid3.Children.OfType<TextBox>();
            foreach (TextBox tb in allTxtbxInGrid3)
                tb.Text = string.Empty;
        }

        public void showUnderlyVola()
        {
            underlyVolaDisplay.Visibility = System.Windows.Visibility.Visible;
            underlyVolaDisplayText.Content = "Underlying Volatility :";
            underlyVolaDisplayText.Visibility = System.Windows.Visibility.Visible;
        }

        public void hideUnderlyVola()
        {
            // Unlike showUnderlyVola, hiding also clears the value label's content, so that value
            // must be set again after the next show.
            underlyVolaDisplay.Visibility = System.Windows.Visibility.Hidden;
            underlyVolaDisplay.Content = "";
            underlyVolaDisplayText.Content = "";
            underlyVolaDisplayText.Visibility = System.Windows.Visibility.Hidden;
        }
    }
}
