/*
 * A WPF window that checks the intraday option, focuses the open price box and then attaches its
 * view model, while filtering typed characters and centring itself when restored. Two
 * preview-input handlers reject text containing disallowed characters, and the state-change
 * handler fits the width to content before computing position.
 */
using FComman;
using System;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using FenriZa;

namespace MCX
{
    /// <summary>
    /// Interaction logic for oneSDcommodityTrade.xaml
    /// </summary>
    public partial class oneSDcommodityTrade : Window
    {
        public oneSDcommodityTrade()
        {
            this.InitializeComponent();
            // Insert code required on object creation below this point.
            COMOrbIntraday.IsChecked = true;
            openPriceTextbox.Focus();
            // The view model looks this window up among the open windows, so it comes after it.
            DataContext = new oneSDcommodityTradeMainClass();
        }
        #region

        private void NumberValidationTextBox(object sender, TextCompositionEventArgs e)
        {
            Regex regex = new Regex("[^0-9]+");
            // Setting Handled cancels the keystroke, so "7" goes through but "a" is dropped.
            e.Handled = regex.IsMatch(e.Text);
        }

        private void InputPrices_NumVal(object sender, TextCompositionEventArgs e)
        {
            // Digits, dot and minus pass one character at a time; their order is not checked.
            Regex regex = new Regex("[^0-9.-]+");
            e.Handled = regex.IsMatch(e.Text);
        }

        private void Window1_StateChanged(object sender, EventArgs e)
        {
            if (this.WindowState == WindowState.Normal)
            {

                SizeToContent = SizeToContent.Width;

                double screenWidth = System.Windows.SystemParameters.PrimaryScreenWidth;
                double screenHight = System.Windows.SystemParameters.PrimaryScreenHeight;

                double windowWidth = Width;
                double windowHight = Height;

                // Screen 1920 wide with an 800 window gives Left = 960 - 400 = 560.
                this.Left = screenWidth / 2 - windowWidth / 2;
                this.Top = screenHight / 2 - windowHight / 2;


            }
        }

        #endregion
    }
}
