/*
 * Centres this popup on the primary screen whenever it returns to the normal window state, sizing
 * its width to its content first. When it closes, it removes any visual effect set on the main
 * PrismAppShell window.
 */
using MCX.Global;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media.Effects;

namespace MCX
{
    /// <summary>
    /// Interaction logic for intradayTopBottomPopUp.xaml
    /// </summary>
    public partial class intradayTopBottomPopUp : Window
    {
        /// <summary>
        /// Looked up once, when the popup is constructed, among the application's open windows; it
        /// is null if no PrismAppShell window is open then.
        /// </summary>
        private PrismAppShell PrismAppShellControls = Application.Current.Windows.Cast<Window>().FirstOrDefault(window => window is PrismAppShell) as PrismAppShell;

        public intradayTopBottomPopUp()
        {
            this.InitializeComponent();
        }

        private void Window1_StateChanged(object sender, EventArgs e)
        {
            if (this.WindowState == WindowState.Normal)
            {
                SizeToContent = SizeToContent.Width;

                double w = SystemParameters.PrimaryScreenWidth;
                double h = SystemParameters.PrimaryScreenHeight;
                double aw = this.Width;
                double ah = this.Height;

                // This uses the primary screen, not the screen the window is on. For a 1920×1080
                // screen and an 800×600 window, Left = 960 − 400 = 560 and Top = 540 − 300 = 240.
                this.Left = w / 2 - aw / 2;
                this.Top = h / 2 - ah / 2;
            }
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            PrismAppShellControls.Effect = null;
        }
    }
}
